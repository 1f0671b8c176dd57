namespace IXVEVO.Valvara.Core.Common.Models
{
    /// <summary>
    /// Chipsets that a machine may have.
    /// </summary>
    public enum ChipsetType
    {
        /// <summary>The chipset that overclocks.</summary>
        CoolerBooster,
    }
}
