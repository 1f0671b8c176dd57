namespace IXVEVO.Valvara.AutoOverclockingModule.Models
{
    using System;
    using System.Globalization;
    using IXVEVO.Valvara.AutoOverclockingModule.Enums;

    /// <summary>
    /// A profile of the overclocking and undervolting settings.
    /// </summary>
    public class AutoOverclockingPreset
    {
        /// <summary>
        /// Gets or sets the core voltage offset, in volts.
        /// </summary>
        public double CoreVoltage { get; set; }
    }

    /// <summary>
    /// Constants of the module.
    /// </summary>
    public static class AutoOverclockingConsts
    {
        /// <summary>
        /// The culture that numbers are written and read in: the invariant culture.
        /// </summary>
        public static readonly CultureInfo MathCultureInfo = CultureInfo.InvariantCulture;
    }

    /// <summary>
    /// The tabs of the undervolting page.
    /// </summary>
    public enum TopNavMenu
    {
        /// <summary>The CPU tab: the undervolting control.</summary>
        UnderVoltage,

        /// <summary>The preset tab.</summary>
        Preset,
    }

    /// <summary>
    /// What a view in EntireRegion is handed under "CallbackParameter": the answer it gives back.
    /// </summary>
    public class EntireViewParameter
    {
        private readonly Action<ButtonActions, object> _buttonAction;

        /// <summary>
        /// Creates the parameter over <paramref name="buttonAction"/>.
        /// </summary>
        public EntireViewParameter(Action<ButtonActions, object> buttonAction)
        {
            _buttonAction = buttonAction;
        }

        /// <summary>
        /// Hands the view's answer back.
        /// </summary>
        public void OnButtonAction(ButtonActions action, object data)
        {
            _buttonAction(action, data);
        }
    }
}
