namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingGettingStartControl.xaml
    /// </summary>
    public partial class AutoOverclockingGettingStartControl : global::System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Registered with FeatureRegion after AutoOverclockingControl, only on overclocking
        /// hardware.
        /// </summary>
        public AutoOverclockingGettingStartControl()
        {
            InitializeComponent();
        }
    }
}
