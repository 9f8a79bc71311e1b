/*
 * Hosts the beer pong main window and its shared commands. The constructor sets the window title,
 * hooks the window's Loaded and Closed events, sets the update service's OpenNewArea to false, and
 * creates the settings and fullscreen commands. On load, the areas of the first tabbed area are
 * handed to the area service, and the first of them is brought to the front. The settings tab and
 * the fullscreen window are each built on first use and reused afterwards. The fullscreen
 * reference is cleared when that window closes, so the next command builds a fresh window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using QUAREFEN.BeerPong.Fullscreen;
using QUAREFEN.BeerPong.ManageRoundsArea;
using QUAREFEN.BeerPong.Models;
using QUAREFEN.BeerPong.Services;
using QUAREFEN.BeerPong.SettingsArea;
using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Client.Versions;
using QUAREFEN.Core.Dependency;

namespace QUAREFEN.BeerPong.ViewModels
{
    partial class BeerPongAreaViewModel : ListBaseAreaViewModel
    {
        private readonly IAreaService areaService;
        private readonly TournamentService tournamentService;
        private readonly IDependencyResolver resolver;
        private SettingsAreaViewModel settingsTab;
        private AreaWindow fullscreenWindow;

        public ActionCommand ShowSettingCommand { get; }
        public ActionCommand ShowFullscreenCommand { get; }

        public BeerPongAreaViewModel(IAreaService areaService,IWindow window,IAreaReader areaReader,TournamentService tournamentService,IUpdateService updateService,IDependencyResolver resolver) :base(areaReader)
        {
            this.areaService = areaService;
            this.tournamentService = tournamentService;
            this.resolver = resolver;
            window.Title = Properties.Resources.WindowTitle;
            window.Loaded += OnLoaded;
            window.Closed += OnClosed;
            updateService.OpenNewArea = false;
            ShowSettingCommand = new ActionCommand(ShowSettings);
            ShowFullscreenCommand = new ActionCommand(ShowFullscreen);
        }

        public override Uri GetResources() => PackUri.Create(this, "/BeerPongArea/BeerPongAreaView.xaml");

        private void OnLoaded(object sender, EventArgs args)
        {
            // First throws when Find yields no tabbed area, so a TabbedAreaViewModel must exist by
            // the time the window raises Loaded.
            var target =Find<TabbedAreaViewModel>().First();
            // The areas already present are added one by one before SyncWith links the two
            // collections, so none of the existing tabs is missing from the service.
            target.Areas.ForEach(areaService.Areas.Add);
            target.Areas.SyncWith(areaService.Areas);
            areaService.BringToFront(target.Areas.FirstOrDefault());
        }
        
        private void ShowSettings()
        {
            // The settings area is requested once with a new Guid; later clicks reuse the stored
            // view model and only bring it forward.
            if (settingsTab == null)
            {
                settingsTab = areaService.ShowTarget<SettingsAreaViewModel>(Guid.NewGuid());
            }
            else
            {
                areaService.BringToFront(settingsTab);
            }
        }

        private void ShowFullscreen()
        {
            if (fullscreenWindow == null)
            {
                // The window shares this view model's resolver, so the fullscreen area resolves
                // its dependencies from the same container; F11 enters fullscreen and F11 or
                // Escape leaves it.
                fullscreenWindow = WindowManager
                    .Create<DefaultWindow>()
                    .WithExistingDependencyInjection(resolver)
                    .WithArea<FullscreenAreaViewModel>()
                    .ShowFullscreenWith(Key.F11)
                    .HideFullscreenWith(Key.F11, Key.Escape)
                    .CatchAllExceptions()
                    .Show();
                // A 600 by 600 size is given before the window is centred on screen.
                fullscreenWindow.Height = fullscreenWindow.Width = 600;
                fullscreenWindow.Left = fullscreenWindow.Top = 200;
                fullscreenWindow.Title = Properties.Resources.WindowTitle;
                fullscreenWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                // Clearing the field on close makes the next ShowFullscreen build a new window
                // instead of activating a closed one.
                fullscreenWindow.Closed += (sender, args) => fullscreenWindow = null;
                fullscreenWindow.Show();
            }
            else
            {
                fullscreenWindow.Activate();
            }
        }
    }
}
