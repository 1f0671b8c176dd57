/*
 * Hosts the undervolting module in a window of its own: it builds a Prism container and a region
 * manager, binds named regions to the window's controls, shows published tabs in the tab strip,
 * then loads the module and opens the page it placed in FeatureRegion.
 */
using IXVEVO.Valvara.AutoOverclockingModule;
using IXVEVO.Valvara.Core.Common;
using IXVEVO.Valvara.Core.UI.Common.Events;
using Prism.Ioc;
using Prism.Regions;
using System.Windows;

namespace Valvara.Example
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Does the shell's part: creates the container and the region manager over the window's
        /// regions, loads the module and opens its feature page.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var container = new PrismContainer();
            var regionManager = new RegionManager(container);
            // Registered so the module can resolve the region manager from the container.
            container.RegisterInstance<IRegionManager>(regionManager);

            var window = new MainWindow();
            regionManager.Regions.Add(new Region("FeatureRegion", window.FeatureRegion));
            regionManager.Regions.Add(new Region("SettingInfoRegion", window.SettingInfoRegion));
            regionManager.Regions.Add(new Region("OCMainContentRegion", window.OCMainContentRegion));
            regionManager.Regions.Add(new Region("EntireRegion", window.EntireRegion));
            // Subscribed before the module loads, so tabs published while it initialises reach the
            // strip.
            Mediator.EventAggregator.GetEvent<ThirdMenuChange>().Subscribe(tabs => window.TabStrip.ItemsSource = tabs);

            var module = new AutoOverclockingModule();
            module.RegisterTypes(container);
            module.OnInitialized(container);

            window.Show();
            // When the module put no view into FeatureRegion, ActiveView is null and no page is
            // opened; otherwise navigation is requested by that view's type name.
            var page = regionManager.Regions["FeatureRegion"].ActiveView;
            if (page != null)
                regionManager.RequestNavigate("FeatureRegion", page.GetType().Name);
        }
    }
}
