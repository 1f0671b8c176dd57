namespace IXVEVO.Valvara.Core.UI.Common.Models
{
    using IXVEVO.Valvara.Core.UI.Common.ViewModels;

    /// <summary>
    /// A row of results: its label, its value and its bar.
    /// </summary>
    public class PopupData
    {
        /// <summary>Gets or sets the label.</summary>
        public IMenuItem PopupKey { get; set; }

        /// <summary>Gets or sets the value.</summary>
        public IMenuItem PopupValue { get; set; }

        /// <summary>Gets or sets the bar that shows the improvement.</summary>
        public EnhanceBarViewModel EnhanceBar { get; set; }
    }

    /// <summary>
    /// A live value: its colour, its name, its value and its unit.
    /// </summary>
    public class RealTimeStruct
    {
        /// <summary>Gets or sets the colour label.</summary>
        public ColorPickerMenuItem ColorLabel { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public IMenuItem ValueInfo { get; set; }

        /// <summary>Gets or sets the unit.</summary>
        public IMenuItem ValueUnit { get; set; }

        /// <summary>Gets or sets the value.</summary>
        public IMenuItem ValueString { get; set; }
    }

    /// <summary>
    /// One sample of the sensors.
    /// </summary>
    public struct TestConfigStruct
    {
        /// <summary>Gets or sets the core voltage in V.</summary>
        public decimal VoltageValue { get; set; }

        /// <summary>Gets or sets the frequency in GHz.</summary>
        public decimal FrequencyValue { get; set; }

        /// <summary>Gets or sets the temperature in °C.</summary>
        public decimal TempratureValue { get; set; }
    }
}
