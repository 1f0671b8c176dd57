namespace IXVEVO.Valvara.AutoOverclockingModule.Tests
{
    using IXVEVO.Valvara.Core.Common.Utilities;
    using Microsoft.Win32;
    using Xunit;

    public class UtilitySingletonTests
    {
        [Fact]
        public void IsVBSEnable_FollowsTheDeviceGuardKey()
        {
            const string name = "EnableVirtualizationBasedSecurity";
            using (var deviceGuard = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\DeviceGuard"))
            {
                var before = deviceGuard.GetValue(name);
                try
                {
                    deviceGuard.SetValue(name, 1, RegistryValueKind.DWord);
                    Assert.True(UtilitySingleton.Instance.IsVBSEnable);

                    deviceGuard.SetValue(name, 0, RegistryValueKind.DWord);
                    Assert.False(UtilitySingleton.Instance.IsVBSEnable);
                }
                finally
                {
                    if (before == null)
                        deviceGuard.DeleteValue(name, false);
                    else
                        deviceGuard.SetValue(name, before, RegistryValueKind.DWord);
                }
            }
        }
    }
}
