namespace IXVEVO.Valvara.Core.UI.Common.ViewModels
{
    using System.Windows;
    using System.Windows.Media;
    using Prism.Mvvm;

    /// <summary>
    /// The panel that a page shows when the system service it needs does not answer.
    /// </summary>
    public class StartupSanityCheckControlViewModel : BindableBase
    {
        private Visibility _controlVisibility = Visibility.Collapsed;

        /// <summary>Gets or sets whether the panel shows.</summary>
        public Visibility ControlVisibility { get => _controlVisibility; set => SetProperty(ref _controlVisibility, value); }
    }

    /// <summary>
    /// The notice that Windows' memory integrity is on.
    /// </summary>
    public class MSFTMemoryIntegrityVM : BindableBase
    {
        private bool _menuVisibility;

        /// <summary>Gets or sets whether the notice shows.</summary>
        public bool MenuVisibility { get => _menuVisibility; set => SetProperty(ref _menuVisibility, value); }
    }

    /// <summary>
    /// A bar that shows an improvement: its width, colour and label.
    /// </summary>
    public class EnhanceBarViewModel : BindableBase
    {
        private double _eanhanceWidth;
        private bool _visible;
        private Brush _enhanceColor;
        private string _enhanceValue;

        /// <summary>Gets or sets the width, in percent.</summary>
        public double EanhanceWidth { get => _eanhanceWidth; set => SetProperty(ref _eanhanceWidth, value); }

        /// <summary>Gets or sets whether the bar shows.</summary>
        public bool Visible { get => _visible; set => SetProperty(ref _visible, value); }

        /// <summary>Gets or sets the colour.</summary>
        public Brush EnhanceColor { get => _enhanceColor; set => SetProperty(ref _enhanceColor, value); }

        /// <summary>Gets or sets the label.</summary>
        public string EnhanceValue { get => _enhanceValue; set => SetProperty(ref _enhanceValue, value); }
    }
}
