using System;
using System.Collections.ObjectModel;

using QUAREFEN.BeerPong.Models;
using QUAREFEN.Core.Client;

namespace QUAREFEN.BeerPong.ViewModels
{
    /// <summary>
    /// Defines a collection of results.
    /// </summary>
    internal class ResultsViewModel
    {
        /// <summary>
        /// Gets the results.
        /// </summary>
        public ObservableCollection<ResultViewModel> Results { get; private set; }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultsViewModel"/> class.
        /// </summary>
        /// <param name="models">The models.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="models"/> is <c>null</c>.
        /// </exception>
        public ResultsViewModel(ObservableCollection<ResultModel> models)
        {
            Results = new ObservableCollection<ResultViewModel>();
            // The view model list is kept in step with the model list; items pair up by model
            // reference through Compare.
            Results.SyncWith(models, Compare, Convert);
        }
        
        /// <summary>
        /// Compares the specified model to another view model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="viewModel">The view model.</param>
        /// <returns>Returns <c>true</c> if the specified models are equal; otherwise <c>false</c>.</returns>
        private Boolean Compare(ResultModel model, ResultViewModel viewModel)
        {
            // Reference equality on the wrapped model decides which view model belongs to which
            // result.
            return viewModel.ToModel() == model;
        }
        
        /// <summary>
        /// Converts the specified model to a view model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Returns a reference to a new instance of the <see cref="ResultViewModel"/> class that represents the converted model.</returns>
        private ResultViewModel Convert(ResultModel model)
        {
            return new ResultViewModel(model);
        }
    }
}
