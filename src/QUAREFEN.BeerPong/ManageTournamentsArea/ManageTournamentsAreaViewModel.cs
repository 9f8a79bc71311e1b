/*
 * Shows the list of tournament cards: one per tournament held by the service, plus one empty card
 * for creating a new tournament. The list is kept in step with tournamentService.Tournaments,
 * pairing models and cards by Id and building a card for each new model. It is sorted by date,
 * newest first.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Threading;
using QUAREFEN.BeerPong.Models;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.BeerPong.Services;
using QUAREFEN.BeerPong.TournamentArea;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Client.Collections;
using QUAREFEN.Core.Client.Extensions;

namespace QUAREFEN.BeerPong.ManageTournamentsArea
{
    internal class ManageTournamentsAreaViewModel : AreaViewModel
    {
        private readonly IAreaService areaService;
        private readonly TournamentService tournamentService;
        private TournamentAreaViewModel emptyTournament;

        public ObservableCollection<TournamentAreaViewModel> Tournaments { get; }

        public ManageTournamentsAreaViewModel(IAreaService areaService, TournamentService tournamentService)
        {
            this.areaService = areaService;
            this.tournamentService = tournamentService;
            Title = Resources.Tournaments;
            Tournaments = ExtendedObservableCollection<TournamentAreaViewModel>.Create();
            // The dispatcher of the constructing thread is passed along with the compare and
            // convert functions.
            Tournaments.SyncWith(tournamentService.Tournaments, Compare, Convert, Dispatcher.CurrentDispatcher);
            // The empty card's date is DateTime.MaxValue, so this descending sort puts it ahead of
            // every real tournament.
            Tournaments.AddSortDescription(x => x.Date, ListSortDirection.Descending);
            AddEmptyTournament();
        }

        private bool Compare(TournamentModel model, TournamentAreaViewModel viewModel) => viewModel.Id == model.Id;

        private TournamentAreaViewModel Convert(TournamentModel model) => new TournamentAreaViewModel(model, areaService, tournamentService);

        public override Uri GetResources() => PackUri.Create(this, "/ManageTournamentsArea/ManageTournamentsAreaView.xaml");

        private void AddEmptyTournament()
        {
            emptyTournament = new TournamentAreaViewModel(areaService, tournamentService);
            Tournaments.Add(emptyTournament);
        }
    }
}
