using System.Windows;

namespace Valvara.Example
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The shell's window: the tab strip and the content controls of the four regions,
        /// EntireRegion over the rest.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
