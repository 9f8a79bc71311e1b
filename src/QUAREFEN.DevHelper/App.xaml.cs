/*
 * Starts the application: after base startup it passes three XML file names, each paired with a
 * bundled resource, to DefaultSettings, then builds a single DefaultWindow through WindowManager's
 * fluent chain and shows it.
 */
using QUAREFEN.Core.Dependency;
using QUAREFEN.Core.Client;
using QUAREFEN.DevHelper.Properties;

namespace QUAREFEN.DevHelper
{
    public partial class App
    {
        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            base.OnStartup(e);
            DefaultSettings.CheckVersion("Settings.xml", DevHelper.Properties.Resources.Settings);
            DefaultSettings.SetDefault("Notes.xml", DevHelper.Properties.Resources.Notes);
            DefaultSettings.SetDefault("Tasks.xml", DevHelper.Properties.Resources.Tasks);

            WindowManager
                .CreateSingleton<DefaultWindow>()
                .WithDependencyInjection()
                .DisableFullscreen()
                .CatchAllExceptions()
                .Show();
        }
    }
}
