/*
 * Holds every tournament in memory, loaded from Tournaments.xml when constructed and written back
 * whole on Save. Add changes only the in-memory list, while Delete also saves. Current tracks the
 * tournament being worked on and raises CurrentChanged only when the new value differs by Equals.
 */
using System;
using System.Collections.ObjectModel;
using QUAREFEN.BeerPong.DataAccess;
using QUAREFEN.BeerPong.Models;
using QUAREFEN.Core;

namespace QUAREFEN.BeerPong.Services
{
    internal class TournamentService
    {
        private TournamentModel _NOTUSE_Current;

        public ObservableCollection<TournamentModel> Tournaments { get; }

        public TournamentModel Current
        {
            get => _NOTUSE_Current;
            set
            {
                if (Equals(_NOTUSE_Current, value)) { return; }
                _NOTUSE_Current = value;
                CurrentChanged?.Invoke(this, new EventArgs<TournamentModel>(value));
            }
        }

        public event EventHandler<EventArgs<TournamentModel>> CurrentChanged;

        public TournamentService()
        {
            Tournaments = new ObservableCollection<TournamentModel>();
            Read();
        }

        /// <summary>
        /// When TryRead yields null, the ?. skips the loop and the list stays empty.
        /// </summary>
        private void Read() => new TournamentReader().TryRead("Tournaments.xml")?.ForEach(Tournaments.Add);

        public void Add(TournamentModel model) => Tournaments.Add(model);

        public void Save() => new TournamentWriter().Write("Tournaments.xml", Tournaments);

        public void Delete(TournamentModel tournament)
        {
            Tournaments.Remove(tournament);
            Save();
        }
    }
}
