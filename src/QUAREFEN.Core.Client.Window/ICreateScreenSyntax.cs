using System.Windows;

namespace QUAREFEN.Core.Client
{
    public interface ICreateScreenSyntax
    {
        ICreateScreenSyntax WithTitle(string title);

        ICreateScreenSyntax WithTitleMargin(Thickness margin);

        ICreateScreenSyntax WithIcon(string resource);

        ICreateScreenSyntax WithLogo(string resource);

        ICreateScreenSyntax SetTopMost();

        ICreateScreenSyntax AddAction(ISplashAction action);

        /// <summary>
        /// Shows the splash screen and runs its actions one after another.
        /// </summary>
        void Show();
    }
}
