using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace QUAREFEN.Core.Client
{
    internal partial class SplashScreenWindow : Window
    {
        public static readonly DependencyProperty CopyrightProperty = DependencyProperty
            .Register(nameof(Copyright), typeof(string), typeof(SplashScreenWindow),
            new PropertyMetadata(null));

        public static readonly DependencyProperty LogoProperty = DependencyProperty
            .Register(nameof(Logo), typeof(ImageSource), typeof(SplashScreenWindow),
            new PropertyMetadata(null));

        /// <summary>
        /// The default margin is 10 units to the right of the logo and none elsewhere; SplashScreen
        /// does not set it.
        /// </summary>
        public static readonly DependencyProperty LogoMarginProperty = DependencyProperty
            .Register(nameof(LogoMargin), typeof(Thickness), typeof(SplashScreenWindow),
            new PropertyMetadata(new Thickness(0, 0, 10, 0)));

        public static readonly DependencyProperty TitleMarginProperty = DependencyProperty
            .Register(nameof(TitleMargin), typeof(Thickness), typeof(SplashScreenWindow),
            new PropertyMetadata(default(Thickness)));

        /// <summary>
        /// Written from the worker task through Dispatcher.Invoke in SplashScreen.ProcessActions,
        /// since a dependency property may only be set on the window's thread.
        /// </summary>
        public static readonly DependencyProperty CurrentActionProperty = DependencyProperty
            .Register(nameof(CurrentAction), typeof(SplashAction), typeof(SplashScreenWindow),
            new PropertyMetadata(null));

        public static readonly DependencyProperty ActionsSourceProperty = DependencyProperty
            .Register(nameof(ActionsSource), typeof(IEnumerable<SplashAction>),
            typeof(SplashScreenWindow), new PropertyMetadata(null));

        public SplashScreenWindow()
        {
            Copyright = string.Format(Properties.Resources.Copyright,
                DateTime.Now.Year);

            // An intermediate action built without a delegate, shown until ProcessActions assigns
            // the first real action; IsIntermediateVisible stays false for it because Start is
            // never called on it.
            CurrentAction = (SplashAction)SplashAction
                .CreateIntermediated(Properties.Resources.Prepare)
                .WaitForTrigger();

            InitializeComponent();
        }

        public string Copyright
        {
            get => (string)GetValue(CopyrightProperty);
            set => SetValue(CopyrightProperty, value);
        }

        public ImageSource Logo
        {
            get => (ImageSource)GetValue(LogoProperty);
            set => SetValue(LogoProperty, value);
        }

        public Thickness LogoMargin
        {
            get => (Thickness)GetValue(LogoMarginProperty);
            set => SetValue(LogoMarginProperty, value);
        }

        public Thickness TitleMargin
        {
            get => (Thickness)GetValue(TitleMarginProperty);
            set => SetValue(TitleMarginProperty, value);
        }

        public SplashAction CurrentAction
        {
            get => (SplashAction)GetValue(CurrentActionProperty);
            set => SetValue(CurrentActionProperty, value);
        }

        public IEnumerable<SplashAction> ActionsSource
        {
            get => (IEnumerable<SplashAction>)GetValue(ActionsSourceProperty);
            set => SetValue(ActionsSourceProperty, value);
        }
    }
}
