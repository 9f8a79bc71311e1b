using System;

namespace QUAREFEN.Core.Client
{
    public interface IActionExecuteSyntax
    {
        /// <summary>
        /// Sets the work that the splash screen runs for this action.
        /// </summary>
        ISplashAction Execute(Action<ISplashAction> execute);

        /// <summary>
        /// Leaves the action without work; it completes when started.
        /// </summary>
        ISplashAction WaitForTrigger();
    }
}
