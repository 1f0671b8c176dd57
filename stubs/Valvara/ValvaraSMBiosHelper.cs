// Stand-in for the firmware tables: the firmware version comes from the machine's settings
// (BIOSVersion).
namespace IXVEVO.Valvara.Core.Common.WMI
{
    /// <summary>
    /// Facts of the machine's firmware.
    /// </summary>
    public static class ValvaraSMBiosHelper
    {
        /// <summary>
        /// Gets the firmware version, such as "F.40".
        /// </summary>
        public static string BIOSVersion => MachineSettings.Text("BIOSVersion");
    }
}
