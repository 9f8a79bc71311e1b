/*
 * Last step of the window builder: returns the prepared window, shows it modeless or modal, or
 * shuts the application down when the context is flagged for shutdown, as CreateSingletonInstance
 * does when another instance is brought to the front.
 */
using System.Windows;

namespace QUAREFEN.Core.Client
{
    internal class CreateOrShowSyntax : ICreateOrShowSyntax
    {
        private readonly CreateContext createContext;

        public CreateOrShowSyntax(CreateContext createContext)
        {
            this.createContext = createContext;

            // Only main windows take their title from the "Title" settings section plus
            // TitlePostfix; DependencyResolver must already be set by a dependency injection step,
            // or the Get call fails on null.
            if(!this.createContext.ViewModel.IsMainWindow)
            {
                return;
            }

            var titleElement = this
                .createContext
                .DependencyResolver
                .Get<ISettingsService>()
                .GetSection("Title");

            if(titleElement != null)
            {
                this.createContext.ViewModel.Title = titleElement.Value + Properties.Resources.TitlePostfix;
            }
        }

        public AreaWindow Show()
        {
            var window = GetInstance();

            window?.Show();

            return window;
        }

        public AreaWindow ShowDialog()
        {
            var window = GetInstance();

            window?.ShowDialog();

            return window;
        }

        public AreaWindow GetInstance()
        {
            // Returns null after requesting shutdown, which is why Show and ShowDialog use the
            // null-conditional call.
            if(createContext.Shutdown)
            {
                Application.Current.Shutdown();

                return null;
            }

            return createContext.Window;
        }
    }
}
