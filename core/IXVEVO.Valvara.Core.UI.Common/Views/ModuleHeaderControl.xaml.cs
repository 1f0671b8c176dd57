using System.Windows.Controls;

namespace IXVEVO.Valvara.Core.UI.Common.Views
{
    /// <summary>
    /// Interaction logic for ModuleHeaderControl.xaml
    /// </summary>
    public partial class ModuleHeaderControl : UserControl
    {
        /// <summary>
        /// The header at the top of a module's page.
        /// </summary>
        public ModuleHeaderControl()
        {
            InitializeComponent();
        }
    }
}
