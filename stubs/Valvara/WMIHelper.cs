// Stand-in for the firmware's WMI interface: answers the firmware query of the undervolting page
// from the machine's settings (SgxEnabled).
namespace Hp.Bridge.Client.SDKs.WMISDK
{
    using System.Threading.Tasks;
    using IXVEVO.Valvara;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Runs firmware commands.
    /// </summary>
    public static class WMIHelper
    {
        /// <summary>
        /// The command that reads the secure enclave state.
        /// </summary>
        private const int SgxStateCommand = 131080;

        /// <summary>
        /// Runs a firmware command; gives <c>returnCode</c> (0 on success) and
        /// <c>returnData</c>, <paramref name="outDataLength"/> bytes. The enclave state command
        /// gives 1 in its first byte when the enclave is enabled.
        /// </summary>
        public static Task<JObject> ExecuteBiosWmiCommandAsync(int cmd, int cmdType, int bufSize, byte[] inData, int outDataLength)
        {
            var data = new byte[outDataLength];
            var returnCode = 0;
            if (cmd == SgxStateCommand && outDataLength > 0)
                data[0] = (byte)(MachineSettings.Flag("SgxEnabled") ? 1 : 0);
            else if (cmd != SgxStateCommand)
                returnCode = 4;

            return Task.FromResult(new JObject
            {
                ["returnCode"] = returnCode,
                ["returnData"] = data,
            });
        }
    }
}
