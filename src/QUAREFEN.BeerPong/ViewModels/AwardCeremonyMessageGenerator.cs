/*
 * Returns a random format string from fixed resource lists of six win, four loss and three neutral
 * comments, and the caller fills in player names. A single Random per generator serves all its
 * calls.
 */
using QUAREFEN.BeerPong.Properties;

using System;
using System.Collections.Generic;

namespace QUAREFEN.BeerPong.ViewModels
{
	internal class AwardCeremonyMessageGenerator
	{
		private readonly List<string> commentsWin;
		private readonly List<string> commentsLoos;
		private readonly List<string> commentsNeutral;
		private readonly Random random;

		public AwardCeremonyMessageGenerator()
		{
			commentsWin = new List<string> {
				Resources.CommentTotalWin,
				Resources.CommentUnexpectedWin,
				Resources.CommentPrice,
				Resources.CommentShow,
				Resources.CommentGold,
				Resources.CommentGeek
			};

			commentsLoos = new List<string> {
				Resources.CommentTotalLoss,
				Resources.CommentTotalLoss2,
				Resources.CommentNotGood,
				Resources.CommentNobody
			};

			commentsNeutral = new List<string> {
				Resources.CommentBoring,
				Resources.CommentFirstAid,
				Resources.CommentAgain
			};

			random = new Random();
		}

		public string GetWinComment()
		{
			// Next(Count) returns 0 to Count-1, so any entry can be picked and the index stays in
			// range.
			int index = random.Next(commentsWin.Count);
			return commentsWin[index];
		}

		public string GetLooseComment()
		{
			int index = random.Next(commentsLoos.Count);
			return commentsLoos[index];
		}

		public string GetNeutralComment()
		{
			int index = random.Next(commentsNeutral.Count);
			return commentsNeutral[index];
		}
	}
}
