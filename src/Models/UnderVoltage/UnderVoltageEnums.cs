namespace IXVEVO.Valvara.AutoOverclockingModule.Models.UnderVoltage
{
    /// <summary>
    /// The order of the live values.
    /// </summary>
    public enum RtIdxEnum
    {
        /// <summary>The CPU temperature.</summary>
        CpuTemp,

        /// <summary>The CPU speed.</summary>
        CpuSpeed,

        /// <summary>The core voltage.</summary>
        CpuVoltage,
    }

    /// <summary>
    /// The order of the test result rows.
    /// </summary>
    public enum TestValueEnum
    {
        /// <summary>The average temperature.</summary>
        AvgTemp,

        /// <summary>The highest frequency.</summary>
        MaxFreq,

        /// <summary>The average voltage.</summary>
        AvgVoltage,
    }

    /// <summary>
    /// The order of the improvement rows.
    /// </summary>
    public enum PopupPresetEnum
    {
        /// <summary>The time of the test.</summary>
        RunTimeData,

        /// <summary>The offset that was tested.</summary>
        CoreVoltageOffsetData,

        /// <summary>The "Estimated" heading.</summary>
        EstimatedData,

        /// <summary>The temperature change.</summary>
        TempOffset,

        /// <summary>The frequency change.</summary>
        FreqOffset,
    }
}
