using System;
using System.Windows;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Starts an action and displays the current state or outcome.
    /// </summary>
    public class SplashAction : NotificationObject, ISplashAction
    {
        private double _NOTUSE_Progress;

        private bool isRunning;

        private object content;

        private string _NOTUSE_State;

        /// <summary>
        /// Private so actions are only built through Create or CreateIntermediated and their fluent
        /// syntax.
        /// </summary>
        private SplashAction(string name, bool isIntermediate = false)
        {
            Name = name;
            IsIntermediate = isIntermediate;
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the action witch will be execute on a <see cref="SplashAction"/>.
        /// </summary>
        public Action<ISplashAction> Execute { get; set; }

        /// <summary>
        /// Gets a value containing the current state or outcome.
        /// </summary>
        public string State
        {
            get => _NOTUSE_State;
            set
            {
                if(_NOTUSE_State == value)
                {
                    return;
                }

                _NOTUSE_State = value;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets a value containing the current progress ([0..*..1]).
        /// </summary>
        public double Progress
        {
            get => _NOTUSE_Progress;
            set
            {
                // Changes under 0.001 are ignored; going from 0.5 to 0.5004 raises no
                // notification.
                if(Math.Abs(_NOTUSE_Progress - value) < 0.001)
                {
                    return;
                }

                _NOTUSE_Progress = value;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance IsIntermediate.
        /// </summary>
        public bool IsIntermediate { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is intermediate visible.
        /// </summary>
        public bool IsIntermediateVisible => IsIntermediate && IsRunning;

        private bool IsRunning
        {
            get => isRunning;
            set
            {
                isRunning = value;

                // IsIntermediateVisible is computed from this value, so its change is raised by
                // name here. IsRunning itself is private and raises nothing.
                RaisePropertyChanged("IsIntermediateVisible");
            }
        }

        /// <summary>
        /// Gets de the view resource.
        /// </summary>
        public ResourceDictionary View { get; set; }

        /// <summary>
        /// Gest the content for the <see cref="Execute"/> methode.
        /// </summary>
        public object Content
        {
            get => content;
            set
            {
                if(Equals(content, value))
                {
                    return;
                }

                content = value;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Starts the action with <see cref="Execute"/>.
        /// </summary>
        public void Start()
        {
            // Execute runs synchronously on the calling thread. Progress is 0 before it and 1
            // after it, whatever Execute set in between.
            Progress = 0;

            IsRunning = true;

            // An action made with WaitForTrigger has no Execute and completes at once.
            if(Execute != null)
            {
                Execute(this);
            }

            // If Execute throws, these last two steps are skipped and the exception leaves Start.
            IsRunning = false;

            Progress = 1;
        }

        /// <summary>
        /// Creates the action with the given display name.
        /// </summary>
        /// <param name="name">The display name.</param>        
        public static ICreateActionSyntax Create(string name)
        {
            return new CreateActionSyntax(new SplashAction(name));
        }

        /// <summary>
        /// Creates the intermediated action with the given display name.
        /// </summary>
        /// <param name="name">The display name.</param>        
        public static ICreateActionSyntax CreateIntermediated(string name)
        {
            return new CreateActionSyntax(new SplashAction(name, true));
        }
    }
}
