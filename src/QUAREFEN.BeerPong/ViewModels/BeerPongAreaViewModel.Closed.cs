using System;

namespace QUAREFEN.BeerPong.ViewModels
{
    partial class BeerPongAreaViewModel
    {
        /// <summary>
        /// Saves the tournaments when the main window closes.
        /// </summary>
        private void OnClosed(object sender, EventArgs args)
        {
            tournamentService.Save();
        }
    }
}
