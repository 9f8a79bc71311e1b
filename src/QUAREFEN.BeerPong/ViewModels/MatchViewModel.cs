using System;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;

using QUAREFEN.BeerPong.Models;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.Core.Client;

namespace QUAREFEN.BeerPong.ViewModels
{
    /// <summary>
    /// Defines a match.
    /// </summary>
    [DebuggerDisplay("{Team1.Name} vs {Team2.Name}")]
    internal class MatchViewModel : ViewModel<MatchModel>
    {
        /// <summary>
        /// Backing fields are touched directly only in the constructor, so the initial teams raise
        /// no change notification before any binding exists.
        /// </summary>
        private bool _NOTUSE_IsEditable;
        private TeamViewModel _NOTUSE_Team1;
        private TeamViewModel _NOTUSE_Team2;
        private int _NOTUSE_Team1Result;
        private int _NOTUSE_Team2Result;

        /// <summary>
        /// Gets the first team.
        /// </summary>
        public TeamViewModel Team1
        {
            get
            {
                return _NOTUSE_Team1;
            }
            private set
            {
                if (_NOTUSE_Team1 == value)
                {
                    return;
                }

                _NOTUSE_Team1 = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets the second team.
        /// </summary>
        public TeamViewModel Team2
        {
            get
            {
                return _NOTUSE_Team2;
            }
            private set
            {
                if (_NOTUSE_Team2 == value)
                {
                    return;
                }

                _NOTUSE_Team2 = value;
                RaisePropertyChanged();
            }
        }
        
        /// <summary>
        /// Gets the table for this match.
        /// </summary>
        public String Table
        {
            get
            {
                if (Model.Table > 0)
                {
                    return string.Format(Resources.TableNameFormatter, Model.Table);
                }
                
                // An unassigned table reads as waiting only while the match has no state yet;
                // started, skipped or later matches without a table show an empty string.
                return (Model.State == MatchState.None) ? Resources.WaitForTable : String.Empty;
            }
        }
        
        /// <summary>
        /// Gets a value indicating whether the edit command is visible.
        /// </summary>
        public Boolean ShowEditCommand
        {
            // A finished match can always be edited; other matches only while the round allows
            // editing.
            get { return Model.State == MatchState.Finished || Model.Round.CanEdit; }
        }
        
        /// <summary>
        /// Gets a value indicating whether any command is available.
        /// </summary>
        public Boolean AnyCommandAvailable
        {
            // Only the edit command counts, so this must change whenever ShowEditCommand does,
            // which both change handlers keep in step.
            get { return ShowEditCommand; }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is editable.
        /// </summary>
        public Boolean IsEditable
        {
            get
            {
                return _NOTUSE_IsEditable;
            }
            set
            {
                if (_NOTUSE_IsEditable == value)
                {
                    return;
                }

                _NOTUSE_IsEditable = value;

                RaisePropertyChanged();
                // Both visibility flags depend on IsEditable, so bindings on them must be told as
                // well.
                RaisePropertyChanged("IsSetResultVisible");
                RaisePropertyChanged("IsShowResultVisible");
            }
        }
        
        /// <summary>
        /// Gets a value indicating whether this instance has a buy in.
        /// </summary>
        public Boolean ShowBuyIn
        {
            // Buy in is offered once per finished match: after Model.IsBoughtIn turns true the
            // IsBoughtIn handler hides it again.
            get { return Model.Round.Tournament.CanBuyIn && Model.State == MatchState.Finished && !IsBoughtIn; }
        }
        
        /// <summary>
        /// Gets a value indicating whether this instance has already been bought in.
        /// </summary>
        public Boolean IsBoughtIn
        {
            get { return Model.IsBoughtIn; }
        }
        
        /// <summary>
        /// Gets a value indicating whether the set result option is visible.
        /// </summary>
        public Boolean IsSetResultVisible
        {
            get { return Model.State == MatchState.Started || IsEditable; }
        }
        
        /// <summary>
        /// Gets a value indicating whether the shown results are visible.
        /// </summary>
        public Boolean IsShowResultVisible
        {
            // Editing hides the read-only result and shows the pickers instead, so the two flags
            // never both hold while IsEditable is true.
            get { return (Model.State == MatchState.Finished || Model.State == MatchState.Closed) && !IsEditable; }
        }
        
        /// <summary>
        /// Gets the finish command.
        /// </summary>
        public ActionCommand FinishCommand { get; private set; }
        
        /// <summary>
        /// Gets the skip command.
        /// </summary>
        public ActionCommand SkipCommand { get; private set; }
        
        /// <summary>
        /// Gets the edit command.
        /// </summary>
        public ActionCommand EditCommand { get; private set; }
        
        /// <summary>
        /// Gets the buy in command.
        /// </summary>
        public ActionCommand BuyInCommand { get; private set; }
        
        /// <summary>
        /// Gets a collection of possible results.
        /// </summary>
        public ObservableCollection<Int32> Results { get; private set; }
        
        /// <summary>
        /// Gets or sets the result for the first team.
        /// </summary>
        public Int32 Team1Result
        {
            get
            {
                return _NOTUSE_Team1Result;
            }
            set
            {
                if (_NOTUSE_Team1Result == value)
                {
                    return;
                }

                _NOTUSE_Team1Result = value;

                RaisePropertyChanged();
            }
        }
        
        /// <summary>
        /// Gets or sets the result for the second team.
        /// </summary>
        public Int32 Team2Result
        {
            get
            {
                return _NOTUSE_Team2Result;
            }
            set
            {
                if (_NOTUSE_Team2Result == value)
                {
                    return;
                }

                _NOTUSE_Team2Result = value;

                RaisePropertyChanged();
            }
        }
        
        /// <summary>
        /// Gets the winner.
        /// </summary>
        public TeamViewModel Winner
        {
            // Anything other than the first team's model counts as the second team winning,
            // including a null winner on an unfinished match.
            get { return (Model.Winner != Team1.ToModel()) ? Team2 : Team1; }
        }

        /// <summary>
        /// Gets the looser.
        /// </summary>
        public TeamViewModel Looser
        {
            // Derived from Winner, so it is always the other of the two teams.
            get { return (Winner != Team1) ? Team1 : Team2; }
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MatchViewModel"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="model"/> is <c>null</c>.</exception>
        public MatchViewModel(MatchModel model)
            : base(model)
        {
            // Finished or closed matches show their stored cups; any other state starts both
            // pickers at the full cup count, e.g. 10 and 10 for a ten cup tournament.
            if (Model.State == MatchState.Finished || Model.State == MatchState.Closed)
            {
                Team1Result = Model.Result1;
                Team2Result = Model.Result2;
            }
            else
            {
                Team1Result = Team2Result = Model.Round.Tournament.CupCount;
            }
            
            // Teams are built after the results because the results need only the model; the
            // fields are set directly to skip notification.
            _NOTUSE_Team1 = new TeamViewModel(Model.Team1);
            _NOTUSE_Team2 = new TeamViewModel(Model.Team2);

            FinishCommand = new ActionCommand(Finish);
            // The skip command is never executable since its predicate always returns false.
            SkipCommand = new ActionCommand(Model.Skip, () => false);
            EditCommand = new ActionCommand(Edit);
            BuyInCommand = new ActionCommand(BuyIn);

            Results = new ObservableCollection<Int32>();
            // Choices run from the cup count down to zero, so a six cup game gives 6, 5, 4, 3, 2,
            // 1, 0 with the full count first.
            for (Int32 current = Model.Round.Tournament.CupCount; current >= 0; current--)
            {
                Results.Add(current);
            }

            // Both subscriptions keep this view model reachable from the model and round for as
            // long as they live; nothing here removes them.
            Model.PropertyChanged += OnModelPropertyChanged;
            Model.Round.PropertyChanged += OnRoundPropertyChanged;
        }

        /// <summary>
        /// Handles the PropertyChanged event of the Model control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.Is("Team1"))
            {
                // A new team view model is made rather than updated in place, so its player list
                // is synced afresh against the new team.
                Team1 = new TeamViewModel(Model.Team1);
            }
            else if (args.Is("Team2"))
            {
                Team2 = new TeamViewModel(Model.Team2);
            }
            else if (args.Is("State"))
            {
                // Every flag derived from State is raised here; a new state-based property must be
                // added to this list or its binding goes stale.
                RaisePropertyChanged("ShowEditCommand");
                RaisePropertyChanged("AnyCommandAvailable");
                RaisePropertyChanged("IsSetResultVisible");
                RaisePropertyChanged("IsShowResultVisible");
                RaisePropertyChanged("ShowBuyIn");
            }
            else if (args.Is("IsBoughtIn"))
            {
                RaisePropertyChanged("ShowBuyIn");
                RaisePropertyChanged("IsBoughtIn");
            }
            else if (args.Is("Table"))
            {
                RaisePropertyChanged("Table");
            }
        }
        
        /// <summary>
        /// Handles the PropertyChanged event of the round.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnRoundPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any round property change is treated as a possible change of CanEdit, whatever its
            // name.
            RaisePropertyChanged("ShowEditCommand");
            RaisePropertyChanged("AnyCommandAvailable");
        }

        /// <summary>
        /// Finishes this match.
        /// </summary>
        private void Finish()
        {
            // Leaving edit mode comes first so the result pickers hide before the model changes
            // state.
            IsEditable = false;

            // Results must be copied into the model before Finish, which acts on the stored
            // values.
            Model.Result1 = Team1Result;
            Model.Result2 = Team2Result;
            Model.Finish();
            
            // Winner and Looser are computed, so they are raised by hand after the model has
            // decided the match.
            RaisePropertyChanged("Winner");
            RaisePropertyChanged("Looser");
        }
        
        /// <summary>
        /// Starts the edition of this match.
        /// </summary>
        private void Edit()
        {
            IsEditable = true;
        }
        
        /// <summary>
        /// Buys in.
        /// </summary>
        private void BuyIn()
        {
            Model.BuyIn();
        }
    }
}
