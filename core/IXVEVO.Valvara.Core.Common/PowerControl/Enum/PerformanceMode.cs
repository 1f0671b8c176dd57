namespace IXVEVO.Valvara.Core.Common.PowerControl.Enum
{
    /// <summary>
    /// The fan and power modes of the machine.
    /// </summary>
    public enum PerformanceMode
    {
        /// <summary>The balanced mode.</summary>
        Default,

        /// <summary>Fans and power for the most speed.</summary>
        Performance,

        /// <summary>Fans for the lowest temperature.</summary>
        Cool,

        /// <summary>Fans for the least noise.</summary>
        Quiet,
    }
}
