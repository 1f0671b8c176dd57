/*
 * Checks that IsVBSEnable on UtilitySingleton follows the DeviceGuard
 * EnableVirtualizationBasedSecurity value under HKLM.
 */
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
            using (var deviceGuard = new RegistryValueScope(Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Control\DeviceGuard", "EnableVirtualizationBasedSecurity", 1, RegistryValueKind.DWord))
            {
                Assert.True(UtilitySingleton.Instance.IsVBSEnable);

                // The same instance turns false after the value changes, so the property reads the
                // registry on each access and doesn't cache it.
                deviceGuard.Set(0, RegistryValueKind.DWord);
                Assert.False(UtilitySingleton.Instance.IsVBSEnable);
            }
        }
    }
}
