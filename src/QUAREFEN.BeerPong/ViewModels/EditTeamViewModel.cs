/*
 * Dialog model for editing one team: the title embeds the team name, and the creator assigns
 * DeleteCommand and SaveCommand.
 */
using QUAREFEN.Core.Client;

namespace QUAREFEN.BeerPong.ViewModels
{
	internal class EditTeamViewModel
	{
		public EditTeamViewModel(TeamViewModel team)
		{
			Team = team;
		}

		public TeamViewModel Team { get; private set; }

		public string Title => string.Format(Properties.Resources.EditTeamTitleFormatter, Team.Name);

		public ActionCommand DeleteCommand { get; set; }

		public ActionCommand SaveCommand { get; set; }
	}
}
