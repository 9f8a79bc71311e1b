using System;
using System.Windows;

namespace QUAREFEN.Core.Client
{
    internal class CreateActionSyntax : ActionExecuteSyntax, ICreateActionSyntax
    {
        private readonly SplashAction action;

        public CreateActionSyntax(SplashAction action)
            : base(action)
        {
            this.action = action;
        }

        public IActionExecuteSyntax Show(string resource)
        {
            // new Uri(resource) needs an absolute URI; a relative string throws
            // UriFormatException.
            action.View = new ResourceDictionary { Source = new Uri(resource) };

            return new ActionExecuteSyntax(action);
        }
    }
}
