// Stand-in for the Intel overclocking driver: which way the machine undervolts, its support and
// its sensors come from the machine's settings (UndervoltMethod, IntelOCSupported, CpuTemperature,
// CpuFrequency, CpuVoltage). The readings follow the offset that was applied last.
namespace IXVEVO.Valvara.Core.Common.IntelSDK
{
    using System.Collections.Generic;
    using IXVEVO.Valvara.Core.Common.IntelSDK.Models;

    /// <summary>
    /// The machine's overclocking driver.
    /// </summary>
    public class IntelOCDriver
    {
        /// <summary>The CPU temperature monitor, in °C.</summary>
        private const uint TemperatureMonitor = 0xA1000001;

        /// <summary>The core voltage monitor, in V.</summary>
        private const uint VoltageMonitor = 0xA5000004;

        /// <summary>The CPU frequency monitor, in GHz.</summary>
        private const uint FrequencyMonitor = 5;

        private readonly object _sync = new object();
        private decimal _offsetMillivolts;
        private bool _monitorsStarted;

        /// <summary>
        /// Gets the one instance.
        /// </summary>
        public static IntelOCDriver Instance { get; } = new IntelOCDriver();

        /// <summary>
        /// Gets which way the machine undervolts: XTU3, MSR or Bios.
        /// </summary>
        public OCUVGUIView UndervoltMethod => MachineSettings.Enum<OCUVGUIView>("UndervoltMethod");

        /// <summary>
        /// Gives whether the driver can undervolt in <paramref name="view"/>.
        /// </summary>
        public bool IsSupported(OCUVGUIView view)
        {
            return MachineSettings.Flag("IntelOCSupported") && view == UndervoltMethod;
        }

        /// <summary>
        /// Applies a core voltage offset of <paramref name="millivolts"/>; false when the driver
        /// cannot undervolt.
        /// </summary>
        public bool ApplyVoltageOffset(decimal millivolts)
        {
            if (!IsSupported(UndervoltMethod))
                return false;
            lock (_sync)
            {
                _offsetMillivolts = millivolts;
            }
            return true;
        }

        /// <summary>
        /// Starts the sensor monitors.
        /// </summary>
        public void StartMonitors()
        {
            _monitorsStarted = true;
        }

        /// <summary>
        /// Gives whether monitor <paramref name="id"/> reads.
        /// </summary>
        public bool IsMonitorAvailable(uint id)
        {
            return _monitorsStarted && (id == TemperatureMonitor || id == VoltageMonitor || id == FrequencyMonitor || id == (uint)ResolutionID.MontioringID);
        }

        /// <summary>
        /// Gives the reading of monitor <paramref name="id"/>; the firmware monitor gives the
        /// frequency in MHz and the voltage in 10 µV, in <see cref="GetBIOSSensorValueEnum"/> order.
        /// Unknown monitors give no value.
        /// </summary>
        public List<decimal> GetValue(uint id)
        {
            switch (id)
            {
                case TemperatureMonitor:
                    return new List<decimal> { Temperature };
                case VoltageMonitor:
                    return new List<decimal> { Voltage };
                case FrequencyMonitor:
                    return new List<decimal> { Frequency };
                case (uint)ResolutionID.MontioringID:
                    return new List<decimal> { decimal.Round(Frequency * 1000m), decimal.Round(Voltage * 100000m) };
                default:
                    return new List<decimal>();
            }
        }

        /// <summary>
        /// Gets the core voltage: the machine's voltage plus the offset.
        /// </summary>
        public decimal Voltage
        {
            get
            {
                lock (_sync)
                {
                    return MachineSettings.Number("CpuVoltage") + _offsetMillivolts / 1000m;
                }
            }
        }

        /// <summary>
        /// Gets the CPU temperature, which falls with the square of the voltage.
        /// </summary>
        public decimal Temperature
        {
            get
            {
                var baseVoltage = MachineSettings.Number("CpuVoltage");
                var ratio = baseVoltage == 0 ? 1m : Voltage / baseVoltage;
                return decimal.Round(MachineSettings.Number("CpuTemperature") * ratio * ratio, 1);
            }
        }

        /// <summary>
        /// Gets the CPU frequency, which rises by 0.01 GHz for each degree of headroom gained.
        /// </summary>
        public decimal Frequency => decimal.Round(MachineSettings.Number("CpuFrequency") + (MachineSettings.Number("CpuTemperature") - Temperature) / 100m, 2);
    }
}
