using System;

using QUAREFEN.BeerPong.Models;
using QUAREFEN.Core.Client;

namespace QUAREFEN.BeerPong.ViewModels
{
    /// <summary>
    /// Defines a player.
    /// </summary>
    internal class PlayerViewModel : ViewModel<PlayerModel>
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public String Name
        {
            get { return Model.Name; }
            set
            {
                // Object.Equals handles a null current name without throwing and avoids writing an
                // unchanged name.
                if (Object.Equals(Model.Name, value))
                {
                    return;
                }

                Model.Name = value;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this player has a team.
        /// </summary>
        public Boolean HasTeam
        {
            // Reads the model on each call and raises no notification, so a binding refreshes only
            // when re-read.
            get { return Model.Team != null; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlayerViewModel"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="model"/> is <c>null</c>.</exception>
        public PlayerViewModel(PlayerModel model)
            : base(model)
        {
        }
    }
}
