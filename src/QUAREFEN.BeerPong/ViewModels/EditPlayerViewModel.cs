/*
 * Dialog model for editing one player: the title shows the player's name, and the creator assigns
 * DeleteCommand and SaveCommand.
 */
using QUAREFEN.Core.Client;

namespace QUAREFEN.BeerPong.ViewModels
{
	internal class EditPlayerViewModel
	{
		public EditPlayerViewModel(PlayerViewModel player)
		{
			Player = player;
		}

		public PlayerViewModel Player { get; private set; }

		public string Title => string.Format(Properties.Resources.EditPlayerTitleFormatter, Player.Name);

		public ActionCommand DeleteCommand { get; set; }

		public ActionCommand SaveCommand { get; set; }
	}
}
