namespace IXVEVO.Valvara.Core.Common.Utilities
{
    using Microsoft.Win32;

    /// <summary>
    /// Facts about the running Windows.
    /// </summary>
    public class UtilitySingleton
    {
        private const string DeviceGuardKey = @"SYSTEM\CurrentControlSet\Control\DeviceGuard";

        /// <summary>
        /// Gets the one instance.
        /// </summary>
        public static UtilitySingleton Instance { get; } = new UtilitySingleton();

        /// <summary>
        /// Gets whether Windows runs virtualization-based security, as its Device Guard key says.
        /// </summary>
        public bool IsVBSEnable
        {
            get
            {
                using (var key = Registry.LocalMachine.OpenSubKey(DeviceGuardKey))
                {
                    return key?.GetValue("EnableVirtualizationBasedSecurity") is int enabled && enabled == 1;
                }
            }
        }
    }
}
