/*
 * Checks three parts of AutoOverclockingControlModel: an undervolt offset saved as the current
 * profile, the firmware file picked for a system id, and text read as a number. The first test
 * works on one registry value under the current user, inside a scope object for that value.
 */
namespace IXVEVO.Valvara.AutoOverclockingModule.Tests
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;
    using System.Threading.Tasks;
    using IXVEVO.Valvara.AutoOverclockingModule.Models;
    using Microsoft.Win32;
    using Xunit;
    using DeviceType = IXVEVO.Valvara.Core.Model.Device.Models.DeviceEnums.DeviceType;

    public class ModelTests
    {
        private const string ProfileKey = @"SOFTWARE\IXVEVO\VALVARA Ally\Auto Over Clock\Profiles";

        [Fact]
        public async Task SetUndervoltingToHW_StoresTheOffsetInVoltsAsTheCurrentProfile()
        {
            using (new RegistryValueScope(Registry.CurrentUser, ProfileKey, "CoreVoltage", null, RegistryValueKind.String))
            {
                var model = new AutoOverclockingControlModel();
                Assert.Equal(0, model.GetCurrentProfile().CoreVoltage);

                Assert.True(await model.SetUndervoltingToHW(-50));

                // The -50 mV offset is expected back as -0.05 V. The second assert reads through a
                // fresh model, so the value must persist beyond the instance.
                Assert.Equal(-0.05, model.GetCurrentProfile().CoreVoltage, 6);
                Assert.Equal(-0.05, new AutoOverclockingControlModel().GetCurrentProfile().CoreVoltage, 6);
            }
        }

        [Fact]
        public void GetBIOSDownloadLink_GivesTheLinkOfTheCycleThatHoldsTheSystemId()
        {
            var platforms = new Dictionary<DeviceType, List<PlatformInfo>>
            {
                {
                    DeviceType.IceLakeUSkuOrg,
                    new List<PlatformInfo>
                    {
                        new PlatformInfo { Cycle = PlatformCycle.Platform19C1, DetailInfo = new PlatformDetailInfo { MinBIOSVer = "F.33", UndervoltingBIOS = "sp110185.exe", SSIDList = new[] { "8600", "8601" } } },
                        new PlatformInfo { Cycle = PlatformCycle.Platform20C1, DetailInfo = new PlatformDetailInfo { MinBIOSVer = "F.15", UndervoltingBIOS = "sp110184.exe", SSIDList = new[] { "8607", "8746" } } },
                    }
                },
            };
            var model = new AutoOverclockingControlModel();

            // 8746 is in the second cycle's id list, so that cycle's file is expected. 8748 is in
            // no list, and HighTGP_EC has no dictionary entry, so both give null.
            Assert.Equal("sp110184.exe", model.GetBIOSDownloadLink(platforms, DeviceType.IceLakeUSkuOrg, "8746"));
            Assert.Null(model.GetBIOSDownloadLink(platforms, DeviceType.IceLakeUSkuOrg, "8748"));
            Assert.Null(model.GetBIOSDownloadLink(platforms, DeviceType.HighTGP_EC, "8600"));
        }

        [Fact]
        public void GetStringToDouble_ReadsInvariantNumbersAndGivesZeroForOtherText()
        {
            var model = new AutoOverclockingControlModel();
            var culture = Thread.CurrentThread.CurrentCulture;
            // German culture uses a comma as the decimal separator, so "4.25" reads as 4.25 only
            // if the model parses invariantly.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(4.25, model.GetStringToDouble("4.25"));
                Assert.Equal(1.3, model.GetStringToDouble("+1.3"));
                // Text that is not a number is expected to give 0 rather than throw.
                Assert.Equal(0, model.GetStringToDouble("N/A"));
            }
            finally
            {
                // Restoring the culture in finally keeps a failed assert from leaving the thread
                // in German culture.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
