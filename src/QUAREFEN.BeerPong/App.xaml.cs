/*
 * Passes Settings.xml and the embedded Settings resource to DefaultSettings.CheckVersion, then
 * builds the main window with injection, F11/Escape fullscreen keys and exception catching, and
 * shows it.
 */
using System.Windows;
using System.Windows.Input;
using QUAREFEN.Core.Client;

namespace QUAREFEN.BeerPong
{
	public partial class App : Application
	{
		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			// The settings check runs before the window is built.
			DefaultSettings.CheckVersion("Settings.xml", BeerPong.Properties.Resources.Settings);
			WindowManager.CreateSingleton<DefaultWindow>(null, null)
				.WithDependencyInjection(null)
				.ShowFullscreenWith(Key.F11)
				.HideFullscreenWith(Key.F11, Key.Escape)
				.CatchAllExceptions()
				.ShowDialog();
		}
	}
}
