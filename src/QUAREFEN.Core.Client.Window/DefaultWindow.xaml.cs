namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// A plain window showing the area of its view model.
    /// </summary>
    public partial class DefaultWindow
    {
        public DefaultWindow(AreaWindowViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
