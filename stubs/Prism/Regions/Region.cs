// Stand-in for Prism's regions, written from their callers: a region shows its active view in
// the content control that the host gives it.
namespace Prism.Regions
{
    using System.Collections.Generic;
    using System.Windows.Controls;

    /// <summary>
    /// A named place of the window that shows one of its views at a time.
    /// </summary>
    public interface IRegion
    {
        /// <summary>
        /// Gets the region's name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the view that the region shows, or null.
        /// </summary>
        object ActiveView { get; }

        /// <summary>
        /// Adds <paramref name="view"/> under <paramref name="viewName"/>; it shows when navigated to.
        /// </summary>
        void Add(object view, string viewName);

        /// <summary>
        /// Gives the view added under <paramref name="viewName"/>, or null.
        /// </summary>
        object GetView(string viewName);

        /// <summary>
        /// Shows <paramref name="view"/>.
        /// </summary>
        void Activate(object view);

        /// <summary>
        /// Closes <paramref name="view"/> when it is shown, leaving the region empty.
        /// </summary>
        void Deactivate(object view);
    }

    /// <summary>
    /// A region over a content control of the host.
    /// </summary>
    public class Region : IRegion
    {
        private readonly ContentControl _host;
        private readonly Dictionary<string, object> _views = new Dictionary<string, object>();

        /// <summary>
        /// Creates the region <paramref name="name"/> shown in <paramref name="host"/>.
        /// </summary>
        public Region(string name, ContentControl host)
        {
            Name = name;
            _host = host;
        }

        /// <inheritdoc/>
        public string Name { get; }

        /// <inheritdoc/>
        public object ActiveView { get; private set; }

        /// <inheritdoc/>
        public void Add(object view, string viewName)
        {
            _views[viewName] = view;
        }

        /// <inheritdoc/>
        public object GetView(string viewName)
        {
            object view;
            return _views.TryGetValue(viewName, out view) ? view : null;
        }

        /// <inheritdoc/>
        public void Activate(object view)
        {
            ActiveView = view;
            _host.Content = view;
        }

        /// <inheritdoc/>
        public void Deactivate(object view)
        {
            if (!ReferenceEquals(ActiveView, view))
                return;
            ActiveView = null;
            _host.Content = null;
        }
    }

    /// <summary>
    /// The regions of the window, by name.
    /// </summary>
    public interface IRegionCollection
    {
        /// <summary>
        /// Gives the region named <paramref name="regionName"/>, or null.
        /// </summary>
        IRegion this[string regionName] { get; }

        /// <summary>
        /// Adds <paramref name="region"/> under its name.
        /// </summary>
        void Add(IRegion region);
    }

    /// <summary>
    /// The regions of the window, by name.
    /// </summary>
    public class RegionCollection : IRegionCollection
    {
        private readonly Dictionary<string, IRegion> _regions = new Dictionary<string, IRegion>();

        /// <inheritdoc/>
        public IRegion this[string regionName]
        {
            get
            {
                IRegion region;
                return _regions.TryGetValue(regionName, out region) ? region : null;
            }
        }

        /// <inheritdoc/>
        public void Add(IRegion region)
        {
            _regions[region.Name] = region;
        }
    }
}
