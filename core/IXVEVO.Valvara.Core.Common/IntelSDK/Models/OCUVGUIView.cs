namespace IXVEVO.Valvara.Core.Common.IntelSDK.Models
{
    /// <summary>
    /// How this machine undervolts (<see cref="XTU3"/>, <see cref="MSR"/>, <see cref="Bios"/>), and
    /// which undervolting screens the module shows (the UV values).
    /// </summary>
    public enum OCUVGUIView
    {
        /// <summary>Through the XTU service.</summary>
        XTU3,

        /// <summary>Through the processor's registers.</summary>
        MSR,

        /// <summary>Through the firmware.</summary>
        Bios,

        /// <summary>The plain screens.</summary>
        UVWithoutVBS_Customer,

        /// <summary>The plain screens of a machine with the UAS feature.</summary>
        UVWithoutVBS_Technology,

        /// <summary>The firmware screens, for VBS or the MSS feature.</summary>
        UVWithVBS_Technology,
    }

    /// <summary>
    /// Monitor ids of the firmware.
    /// </summary>
    public enum ResolutionID : uint
    {
        /// <summary>The firmware's sensor reading: frequency and voltage.</summary>
        MontioringID = 0xB0000001,
    }

    /// <summary>
    /// Indexes into the firmware's sensor reading.
    /// </summary>
    public enum GetBIOSSensorValueEnum
    {
        /// <summary>The frequency in MHz.</summary>
        Resolution,

        /// <summary>The voltage in 10 µV.</summary>
        Voltage,
    }
}
