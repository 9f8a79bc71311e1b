/*
 * Fluent builder over a SplashScreen: each With method and SetTopMost writes one property and
 * returns the same builder for chaining, AddAction appends to the list that is run in order, and
 * Show starts the splash thread, which reads these values, so they must be set before Show.
 */
using System.Windows;

namespace QUAREFEN.Core.Client
{
    internal class CreateScreenSyntax : ICreateScreenSyntax
    {
        private readonly SplashScreen splashScreen;

        public CreateScreenSyntax(SplashScreen splashScreen)
        {
            this.splashScreen = splashScreen;
        }

        public ICreateScreenSyntax WithTitle(string title)
        {
            splashScreen.Title = title;

            return this;
        }

        public ICreateScreenSyntax WithTitleMargin(Thickness margin)
        {
            splashScreen.TitleMargin = margin;

            return this;
        }

        public ICreateScreenSyntax WithIcon(string resource)
        {
            splashScreen.Icon = resource;

            return this;
        }

        public ICreateScreenSyntax WithLogo(string resource)
        {
            splashScreen.Logo = resource;

            return this;
        }

        public ICreateScreenSyntax SetTopMost()
        {
            splashScreen.Topmost = true;

            return this;
        }

        public ICreateScreenSyntax AddAction(ISplashAction action)
        {
            // The cast throws InvalidCastException for any ISplashAction that is not a
            // SplashAction.
            splashScreen.Actions.Add((SplashAction)action);

            return this;
        }

        public void Show()
        {
            splashScreen.Show();
        }
    }
}
