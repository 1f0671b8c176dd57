namespace IXVEVO.Valvara.Core.UI.Common.Utilities
{
    using System.Windows;
    using IXVEVO.Valvara.Core.Common.Utilities;
    using IXVEVO.Valvara.Core.UI.Common.ViewModels;

    /// <summary>
    /// Checks what a page needs before it starts.
    /// </summary>
    public static class SanityCheckUtilities
    {
        /// <summary>
        /// Shows the panel of <paramref name="vm"/> when the system service does not answer, and
        /// hides it when it does.
        /// </summary>
        public static void RunSanityCheck(StartupSanityCheckControlViewModel vm)
        {
            vm.ControlVisibility = new ValvaraHsaClient().IsServiceAvailable() ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
