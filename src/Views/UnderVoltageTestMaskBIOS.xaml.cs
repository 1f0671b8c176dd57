namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// The cover over the firmware undervolting control while its test runs: the plain mask under
    /// the name that the firmware control navigates to.
    /// </summary>
    public class UnderVoltageTestMaskBIOS : UnderVoltageTestMask
    {
    }
}
