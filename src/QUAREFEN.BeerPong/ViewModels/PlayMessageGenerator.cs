using System;
using System.Collections.Generic;

using QUAREFEN.BeerPong.Models;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.Core.Client;

namespace QUAREFEN.BeerPong.ViewModels
{
    /// <summary>
    /// Defines a message generator which is based on resource messages.
    /// </summary>
    internal class PlayMessageGenerator
    {
        /// <summary>
        /// Which resource strings count as positive, negative or neutral is fixed here; each must
        /// take the player names as its format argument.
        /// </summary>
        private readonly List<String> positiveMessages;
        private readonly List<String> negativeMessages;
        private readonly List<String> neutralMessages;
        
        private readonly Random random;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PlayMessageGenerator"/> class.
        /// </summary>
        public PlayMessageGenerator()
        {
            positiveMessages = new List<String>
                               {
                                   Resources.Marquee4, Resources.Marquee7, Resources.Marquee17, Resources.Marquee20, Resources.Marquee22, Resources.Marquee23
                               };
            
            negativeMessages = new List<String>
                               {
                                   Resources.Marquee11, Resources.Marquee13, Resources.Marquee14, Resources.Marquee15, Resources.Marquee16, Resources.Marquee3,
                                   Resources.Marquee5, Resources.Marquee6, Resources.Marquee9, Resources.Marquee18, Resources.Marquee19
                               };
            
            neutralMessages = new List<String>
                              {
                                  Resources.Marquee1, Resources.Marquee10, Resources.Marquee12, Resources.Marquee2, Resources.Marquee8
                              };
            
            // One Random per generator avoids repeating sequences from instances seeded at nearly
            // the same moment.
            random = new Random();
        }
        
        /// <summary>
        /// Gets a positive message.
        /// </summary>
        /// <returns>Returns a reference to a new instance of the <see cref="String"/> class that represents the positive message.</returns>
        public String GetPositiveMessage()
        {
            Int32 index = random.Next(positiveMessages.Count);
            return positiveMessages[index];
        }
        
        /// <summary>
        /// Gets a negative message.
        /// </summary>
        /// <returns>Returns a reference to a new instance of the <see cref="String"/> class that represents the negative message.</returns>
        public String GetNegativeMessage()
        {
            Int32 index = random.Next(negativeMessages.Count);
            return negativeMessages[index];
        }
        
        /// <summary>
        /// Gets a neutral message.
        /// </summary>
        /// <returns>Returns a reference to a new instance of the <see cref="String"/> class that represents the neutral message.</returns>
        public String GetNeutralMessage()
        {
            Int32 index = random.Next(neutralMessages.Count);
            return neutralMessages[index];
        }
        
        /// <summary>
        /// Gets a message for the specified teams.
        /// </summary>
        /// <param name="winningTeam">The winning team.</param>
        /// <param name="loosingTeam">The loosing team.</param>
        /// <returns>Returns a reference to a new instance of the <see cref="String"/> class that represents the message.</returns>
        public String GetRandomMessage(TeamModel winningTeam, TeamModel loosingTeam)
        {
            // Four equally likely cases: a positive line for the winner, a negative line for the
            // loser, or a neutral line for either, so neutral messages come up half the time.
            Int32 selected = random.Next(4);
            switch (selected)
            {
                case 0:
                    // The player names are passed as one format argument, so the messages should
                    // use only placeholder zero.
                    return String.Format(GetPositiveMessage(), winningTeam.GetPlayerNames());
                case 1:
                    return String.Format(GetNegativeMessage(), loosingTeam.GetPlayerNames());
                case 2:
                    return String.Format(GetNeutralMessage(), winningTeam.GetPlayerNames());
                default:
                    return String.Format(GetNeutralMessage(), loosingTeam.GetPlayerNames());
            }
        }
    }
}
