/*
 * Base for scheduling strategies. Schedule clears the tournament's rounds, runs the subclass's
 * OnSchedule and then, if one was given, the additional strategy's OnSchedule, which appends to
 * the same round list.
 */
using QUAREFEN.BeerPong.Models;
using QUAREFEN.Core;

namespace QUAREFEN.BeerPong.Helpers.ScheduleStrategies
{
    internal abstract class ScheduleStrategyBase
        : IScheduleStrategy
    {
        #region Fields

        private readonly ScheduleStrategyBase additionalStrategy;

        #endregion

        #region Properties

        public virtual string Name => GetType().Name.TrimStart("Schedule").TrimEnd("Strategy");

        #endregion

        #region Construction        

        protected ScheduleStrategyBase(ScheduleStrategyBase additionalStrategy = null)
        {
            this.additionalStrategy = additionalStrategy;
        }

        #endregion

        #region Methods

        public void Schedule(TournamentModel tournament)
        {
            // Because the rounds are cleared first, every call rebuilds the schedule from scratch,
            // including rounds already played.
            tournament.Rounds.Clear();

            OnSchedule(tournament);
            additionalStrategy?.OnSchedule(tournament);
        }

        protected abstract void OnSchedule(TournamentModel tournament);

        /// <summary>
        /// Does nothing here. Strategies override it to attach behavior to a single round.
        /// </summary>
        public virtual void ApplyTo(RoundModel round)
        {
        }

        #endregion
    }
}
