// Stand-in for the program's system service: it answers when the machine's settings say it runs
// (SystemServiceRunning), logs the fan modes it is asked to set, and reads the CPU temperature
// from the driver stand-in.
namespace IXVEVO.Valvara.Core.Common.Utilities
{
    using System.Diagnostics;
    using System.Globalization;
    using System.Threading.Tasks;
    using IXVEVO.Valvara.Core.Common.IntelSDK;
    using IXVEVO.Valvara.Core.Common.PowerControl.Enum;

    /// <summary>
    /// Names of the system service.
    /// </summary>
    public static class ValvaraHsaConsts
    {
        /// <summary>
        /// The parts of the machine that the service reads.
        /// </summary>
        public enum SystemType
        {
            /// <summary>The processor.</summary>
            CPU,
        }
    }

    /// <summary>
    /// A client of the system service.
    /// </summary>
    public class ValvaraHsaClient
    {
        /// <summary>
        /// Gives whether the service answers.
        /// </summary>
        public bool IsServiceAvailable()
        {
            return MachineSettings.Flag("SystemServiceRunning");
        }

        /// <summary>
        /// Asks the service to set the fan mode <paramref name="mode"/>.
        /// </summary>
        public Task SetFanModeAsync(PerformanceMode mode, bool force)
        {
            Trace.TraceInformation($"System service: fan mode {mode} (force {force})");
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Readings of the system service.
    /// </summary>
    public static class SystemPerformanceHelper
    {
        /// <summary>
        /// Gives the temperature of <paramref name="type"/> in °C, as text.
        /// </summary>
        public static Task<string> GetTemperature(ValvaraHsaConsts.SystemType type)
        {
            return Task.FromResult(decimal.Round(IntelOCDriver.Instance.Temperature).ToString(CultureInfo.InvariantCulture));
        }
    }
}
