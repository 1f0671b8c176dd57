// Stand-in for Prism's region manager, written from its callers.
namespace Prism.Regions
{
    using System;
    using System.Windows;
    using Prism.Ioc;

    /// <summary>
    /// Puts views into regions and navigates between them.
    /// </summary>
    public interface IRegionManager
    {
        /// <summary>
        /// Gets the regions of the window.
        /// </summary>
        IRegionCollection Regions { get; }

        /// <summary>
        /// Builds <paramref name="viewType"/> and adds it to the region under its class name; the
        /// first view registered with a region shows at once.
        /// </summary>
        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);

        /// <summary>
        /// Shows the view named <paramref name="source"/> in the region.
        /// </summary>
        void RequestNavigate(string regionName, string source);

        /// <summary>
        /// Shows the view named <paramref name="source"/> in the region, handing it the parameters.
        /// </summary>
        void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters);
    }

    /// <summary>
    /// The region manager that the host creates over its container.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        private readonly IContainerProvider _container;

        /// <summary>
        /// Creates the manager; views are built by <paramref name="container"/>.
        /// </summary>
        public RegionManager(IContainerProvider container)
        {
            _container = container;
        }

        /// <inheritdoc/>
        public IRegionCollection Regions { get; } = new RegionCollection();

        /// <inheritdoc/>
        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            var region = Regions[regionName];
            if (region == null)
                return this;

            var view = _container.Resolve(viewType);
            region.Add(view, viewType.Name);
            if (region.ActiveView == null)
                region.Activate(view);
            return this;
        }

        /// <inheritdoc/>
        public void RequestNavigate(string regionName, string source)
        {
            RequestNavigate(regionName, source, null);
        }

        /// <inheritdoc/>
        public void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters)
        {
            var region = Regions[regionName];
            var view = region?.GetView(source);
            if (view == null)
                return;

            var context = new NavigationContext(region, navigationParameters);
            var previous = AsNavigationAware(region.ActiveView);
            previous?.OnNavigatedFrom(context);
            region.Activate(view);
            AsNavigationAware(view)?.OnNavigatedTo(context);
        }

        private static INavigationAware AsNavigationAware(object view)
        {
            return view as INavigationAware ?? (view as FrameworkElement)?.DataContext as INavigationAware;
        }
    }
}
