namespace IXVEVO.Valvara.Core.UI.Common.Models
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using Prism.Mvvm;

    /// <summary>
    /// An item that a view shows: a tab, a link, a label or a value.
    /// </summary>
    public interface IMenuItem
    {
        /// <summary>Gets or sets the text shown.</summary>
        string MenuName { get; set; }

        /// <summary>Gets or sets the data handed to the command, or kept beside the text.</summary>
        string MenuData { get; set; }

        /// <summary>Gets or sets the pack URI of the image.</summary>
        string MenuImage { get; set; }

        /// <summary>Gets or sets the pack URI of the image while pressed.</summary>
        string MenuImagePressed { get; set; }

        /// <summary>Gets or sets the group of items of which one is checked.</summary>
        string MenuGroupName { get; set; }

        /// <summary>Gets or sets the style.</summary>
        Style MenuStyle { get; set; }

        /// <summary>Gets or sets the command run with <see cref="MenuData"/>.</summary>
        ICommand MenuCommand { get; set; }

        /// <summary>Gets or sets whether the item is checked.</summary>
        bool MenuChecked { get; set; }

        /// <summary>Gets or sets whether the item is enabled.</summary>
        bool MenuEnabled { get; set; }

        /// <summary>Gets or sets whether the item is shown.</summary>
        bool MenuVisibility { get; set; }

        /// <summary>Gets or sets the automation id.</summary>
        string MenuAutomationId { get; set; }
    }

    /// <summary>
    /// An item that a view shows, raising property-changed.
    /// </summary>
    public class MenuItem : BindableBase, IMenuItem
    {
        private string _menuName;
        private string _menuData;
        private string _menuImage;
        private string _menuImagePressed;
        private string _menuGroupName;
        private Style _menuStyle;
        private ICommand _menuCommand;
        private bool _menuChecked;
        private bool _menuEnabled = true;
        private bool _menuVisibility = true;
        private string _menuAutomationId;

        /// <inheritdoc/>
        public string MenuName { get => _menuName; set => SetProperty(ref _menuName, value); }

        /// <inheritdoc/>
        public string MenuData { get => _menuData; set => SetProperty(ref _menuData, value); }

        /// <inheritdoc/>
        public string MenuImage { get => _menuImage; set => SetProperty(ref _menuImage, value); }

        /// <inheritdoc/>
        public string MenuImagePressed { get => _menuImagePressed; set => SetProperty(ref _menuImagePressed, value); }

        /// <inheritdoc/>
        public string MenuGroupName { get => _menuGroupName; set => SetProperty(ref _menuGroupName, value); }

        /// <inheritdoc/>
        public Style MenuStyle { get => _menuStyle; set => SetProperty(ref _menuStyle, value); }

        /// <inheritdoc/>
        public ICommand MenuCommand { get => _menuCommand; set => SetProperty(ref _menuCommand, value); }

        /// <inheritdoc/>
        public bool MenuChecked { get => _menuChecked; set => SetProperty(ref _menuChecked, value); }

        /// <inheritdoc/>
        public bool MenuEnabled { get => _menuEnabled; set => SetProperty(ref _menuEnabled, value); }

        /// <inheritdoc/>
        public bool MenuVisibility { get => _menuVisibility; set => SetProperty(ref _menuVisibility, value); }

        /// <inheritdoc/>
        public string MenuAutomationId { get => _menuAutomationId; set => SetProperty(ref _menuAutomationId, value); }
    }

    /// <summary>
    /// An item that shows a colour.
    /// </summary>
    public class ColorPickerMenuItem : MenuItem
    {
        private Brush _menuColor;

        /// <summary>Gets or sets the colour.</summary>
        public Brush MenuColor { get => _menuColor; set => SetProperty(ref _menuColor, value); }
    }
}
