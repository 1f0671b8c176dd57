namespace IXVEVO.Valvara.AutoOverclockingModule.Models
{
    /// <summary>
    /// The platform cycles that undervolting firmware was released for.
    /// </summary>
    public enum PlatformCycle
    {
        /// <summary>The 2019 cycle.</summary>
        Platform19C1,

        /// <summary>The 2020 cycle.</summary>
        Platform20C1,
    }

    /// <summary>
    /// A platform cycle and its firmware facts.
    /// </summary>
    public class PlatformInfo
    {
        /// <summary>Gets or sets the cycle.</summary>
        public PlatformCycle Cycle { get; set; }

        /// <summary>Gets or sets the firmware facts.</summary>
        public PlatformDetailInfo DetailInfo { get; set; }
    }

    /// <summary>
    /// The firmware facts of a platform cycle.
    /// </summary>
    public class PlatformDetailInfo
    {
        /// <summary>Gets or sets the first firmware version that undervolts.</summary>
        public string MinBIOSVer { get; set; }

        /// <summary>Gets or sets the link of that firmware.</summary>
        public string UndervoltingBIOS { get; set; }

        /// <summary>Gets or sets the system ids of the cycle.</summary>
        public string[] SSIDList { get; set; }
    }
}
