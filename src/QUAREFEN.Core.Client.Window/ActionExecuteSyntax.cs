/*
 * Final step of building a splash action: attach the delegate that SplashAction.Start runs, or
 * return the action without one, so Start only sets Progress from 0 to 1.
 */
using System;

namespace QUAREFEN.Core.Client
{
    internal class ActionExecuteSyntax : IActionExecuteSyntax
    {
        private readonly SplashAction action;

        public ActionExecuteSyntax(SplashAction action)
        {
            this.action = action;
        }

        public ISplashAction Execute(Action<ISplashAction> execute)
        {
            action.Execute = execute;

            return action;
        }

        public ISplashAction WaitForTrigger()
        {
            return action;
        }
    }
}
