namespace IXVEVO.Valvara.Core.Common.DPI
{
    using System.Windows;

    /// <summary>
    /// The window that the program's dialogs derive from.
    /// </summary>
    public class ScaledDialog : Window
    {
    }
}
