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
            // The resource may be an absolute pack URI or a path relative to the application.
            action.View = new ResourceDictionary { Source = new Uri(resource, UriKind.RelativeOrAbsolute) };

            return new ActionExecuteSyntax(action);
        }
    }
}
