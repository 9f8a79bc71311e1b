/*
 * Tracks fullscreen windows in one static dictionary shared by all AreaWindows: a key being
 * present means fullscreen, entering stores a FullscreenState built from the window, and leaving
 * calls its Undo and then removes it.
 */
using System;
using System.Collections.Generic;

namespace QUAREFEN.Core.Client
{
    internal static class FullscreenHelper
    {
        private static readonly Dictionary<AreaWindow, FullscreenState> States =
            new Dictionary<AreaWindow, FullscreenState>();

        public static void ToFullScreenWindow(this AreaWindow window)
        {
            // Entering or leaving twice throws InvalidOperationException; AreaWindow.OnKeyUp
            // checks IsFullscreen before calling.
            if(IsFullscreen(window))
            {
                throw new InvalidOperationException("Window always is in fullscreen mode!");
            }

            States.Add(window, new FullscreenState(window));
        }

        public static void ToNormalWindow(this AreaWindow window)
        {
            if(!IsFullscreen(window))
            {
                throw new InvalidOperationException("Window is not in fullscreen mode!");
            }

            States[window].Undo();

            States.Remove(window);
        }

        public static bool IsFullscreen(this AreaWindow window)
        {
            return States.ContainsKey(window);
        }

        /// <summary>
        /// Drops the entry without calling Undo, so a closed window is not kept in the dictionary.
        /// </summary>
        public static void DisposeFullscreenState(this AreaWindow window)
        {
            States.Remove(window);
        }
    }
}
