using System;
using System.Diagnostics;
using System.Linq;

using QUAREFEN.BeerPong.Models;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Collections;

namespace QUAREFEN.BeerPong.ViewModels
{
    /// <summary>
    /// Defines a team.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    internal class TeamViewModel : ViewModel<TeamModel>
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public String Name
        {
            get { return Model.Name; }
            set
            {
                if (Object.Equals(Model.Name, value))
                {
                    return;
                }

                Model.Name = value;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets the team number.
        /// </summary>
        public Int32 Number
        {
            get { return Model.Number; }
        }

        /// <summary>
        /// Gets the players.
        /// </summary>
        public ExtendedObservableCollection<PlayerViewModel> Players { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TeamViewModel"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="model"/> is <c>null</c>.</exception>
        public TeamViewModel(TeamModel model)
            : base(model)
        {
            // Players follow the model list, so Add and Remove reach this collection only through
            // the model change.
            Players = ExtendedObservableCollection<PlayerViewModel>.Create();
            Players.SyncWith(Model.Players, Compare, Convert);
        }

        /// <summary>
        /// Compares the specified model to another view model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="viewModel">The view model.</param>
        /// <returns>Returns <c>true</c> if the specified models are equal; otherwise <c>false</c>.</returns>
        private Boolean Compare(PlayerModel model, PlayerViewModel viewModel)
        {
            // Pairs player view models with models by reference, so a player appears once per
            // model instance.
            return model == viewModel.ToModel();
        }

        /// <summary>
        /// Converts the specified model to a view model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Returns a reference to a new instance of the <see cref="PlayerViewModel"/> class that represents the converted model.</returns>
        private PlayerViewModel Convert(PlayerModel model)
        {
            return new PlayerViewModel(model);
        }

        /// <summary>
        /// Adds the specified player to this team.
        /// </summary>
        /// <param name="player">The player.</param>
        public void Add(PlayerViewModel player)
        {
            // Changes go through the model; this view model does not touch Players directly.
            Model.Add(player.ToModel());
        }

        /// <summary>
        /// Removes the specified player from this team.
        /// </summary>
        /// <param name="player">The player.</param>
        public void Remove(PlayerViewModel player)
        {
            Model.Remove(player.ToModel());
        }
    }
}
