namespace IXVEVO.Valvara.AutoOverclockingModule.ViewModels
{
    using System;
    using Prism.Mvvm;

    /// <summary>
    /// The custom voltage control: its offset slider and whether it shows.
    /// </summary>
    public class VoltageCustomControlViewModel : BindableBase
    {
        private bool _isCustomVisible;

        /// <summary>
        /// Gets the slider of the core voltage offset, in millivolts.
        /// </summary>
        public SliderViewModel SliderVM_1 { get; } = new SliderViewModel { Minimum = -200, Maximum = 0 };

        /// <summary>
        /// Gets or sets whether the custom control shows.
        /// </summary>
        public bool IsCustomVisible { get => _isCustomVisible; set => SetProperty(ref _isCustomVisible, value); }
    }

    /// <summary>
    /// A slider whose moves are handed on.
    /// </summary>
    public class SliderViewModel : BindableBase
    {
        private decimal _currentValue;
        private bool _isEnabled = true;

        /// <summary>Gets or sets the lowest value.</summary>
        public decimal Minimum { get; set; }

        /// <summary>Gets or sets the highest value.</summary>
        public decimal Maximum { get; set; }

        /// <summary>Gets or sets whether the slider can be moved.</summary>
        public bool IsEnabled { get => _isEnabled; set => SetProperty(ref _isEnabled, value); }

        /// <summary>
        /// Gets or sets what is called with the new value when the slider is moved.
        /// </summary>
        public Action<decimal> ValueChanged { get; set; }

        /// <summary>
        /// Gets or sets the value; a change is handed to <see cref="ValueChanged"/>.
        /// </summary>
        public decimal CurrentValue
        {
            get => _currentValue;
            set
            {
                if (SetProperty(ref _currentValue, value))
                    ValueChanged?.Invoke(value);
            }
        }
    }
}
