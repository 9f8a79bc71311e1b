using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Executes operations on action items and displays his output.
    /// </summary>
    public class SplashScreen
    {
        private SplashScreenWindow window;

        /// <summary>
        /// Gets or sets a URI for the window icon.
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Gets or sets a URI for the logo.
        /// </summary>
        public string Logo { get; set; }

        /// <summary>
        /// Gets or sets the window title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the title margin.
        /// </summary>
        public Thickness TitleMargin { get; set; }

        /// <summary>
        /// Gets a collection of actions to process.
        /// </summary>
        public List<SplashAction> Actions { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this window displays as top most.
        /// </summary>
        public bool Topmost { get; set; }

        /// <summary>
        /// Private so instances come only from Create and its fluent syntax.
        /// </summary>
        private SplashScreen()
        {
            Actions = new List<SplashAction>();
        }

        private void ExecuteWindowAction(Action action)
        {
            // BeginInvoke queues the action on the window's own thread and returns without
            // waiting.
            window.Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// Shows His instance.
        /// </summary>
        public void Show()
        {
            // The window gets its own STA thread and dispatcher, as WPF requires, so the caller
            // keeps working. Being a background thread, it does not keep the process alive.
            var thread = new Thread(CreateWindow);
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        private void CreateWindow()
        {
            window = new SplashScreenWindow();
            window.Title = Title;
            window.TitleMargin = TitleMargin;
            if(Logo != null)
            {
                window.Logo = new BitmapImage(new Uri(Logo, UriKind.RelativeOrAbsolute));
            }

            if(Icon != null)
            {
                window.Icon = new BitmapImage(new Uri(Icon, UriKind.RelativeOrAbsolute));
            }

            window.ActionsSource = Actions;
            window.Topmost = Topmost;

            // Started before ShowDialog because ShowDialog blocks this thread until the window
            // closes.
            ProcessActions();

            window.ShowDialog();
        }

        private void ProcessActions()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    foreach(var action in Actions)
                    {
                        var tempAction = action;

                        // Window properties belong to the splash thread. Invoke waits, so the action
                        // is on screen before it starts.
                        window.Dispatcher.Invoke(() =>
                        {
                            window.CurrentAction = tempAction;

                            if(tempAction.View != null)
                            {
                                window.Resources.MergedDictionaries.Add(tempAction.View);
                            }
                        });

                        // Start runs on the worker task, so actions run one after another in list
                        // order.
                        action.Start();
                    }
                }
                finally
                {
                    // Closes the window once the last action has finished, or one has thrown;
                    // the exception stays on the task.
                    Close();
                }
            });
        }

        /// <summary>
        /// Closes His instance.
        /// </summary>
        public void Close()
        {
            ExecuteWindowAction(() => window.Close());
        }

        /// <summary>
        /// Creates a new instance of the <see cref="SplashScreen"/> class.
        /// </summary>        
        public static ICreateScreenSyntax Create()
        {
            return new CreateScreenSyntax(new SplashScreen());
        }
    }
}
