using System;

using QUAREFEN.BeerPong.Models;
using QUAREFEN.Core.Client;

namespace QUAREFEN.BeerPong.ViewModels
{
    /// <summary>
    /// Defines the result for one team.
    /// </summary>
    internal class ResultViewModel : ViewModel<ResultModel>
    {
        /// <summary>
        /// Gets the team name.
        /// </summary>
        public String TeamName
        {
            // Every value is read straight from the model and none raises a change notification,
            // so a changed standing appears only when a new view model is made or the binding is
            // re-read.
            get { return Model.TeamName; }
        }
        
        /// <summary>
        /// Gets the count of wins.
        /// </summary>
        public Int32 Wins
        {
            get { return Model.Wins; }
        }
        
        /// <summary>
        /// Gets the count of looses.
        /// </summary>
        public Int32 Looses
        {
            get { return Model.Looses; }
        }
        
        /// <summary>
        /// Gets the count of hits.
        /// </summary>
        public Int32 Hits
        {
            get { return Model.Hits; }
        }
        
        /// <summary>
        /// Gets the count of outs.
        /// </summary>
        public Int32 Outs
        {
            get { return Model.Outs; }
        }
        
        /// <summary>
        /// Gets the difference between hits and outs.
        /// </summary>
        public Int32 Difference
        {
            // Hits minus outs as worked out by the model, e.g. 20 hits and 14 outs give 6.
            get { return Model.Difference; }
        }
        
        /// <summary>
        /// Gets the position in the tournament so far.
        /// </summary>
        public Int32 Position
        {
            get { return Model.Position; }
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultViewModel"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="model"/> is <c>null</c>.</exception>
        public ResultViewModel(ResultModel model)
            : base(model)
        {
        }
    }
}
