// Stand-in for Prism's navigation types, written from their callers.
namespace Prism.Regions
{
    using System.Collections.Generic;

    /// <summary>
    /// Values handed to the view that is navigated to, by key.
    /// </summary>
    public class NavigationParameters
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// Adds <paramref name="value"/> under <paramref name="key"/>.
        /// </summary>
        public void Add(string key, object value)
        {
            _values.Add(key, value);
        }

        /// <summary>
        /// Gives the value under <paramref name="key"/>, or null.
        /// </summary>
        public object this[string key]
        {
            get
            {
                object value;
                return _values.TryGetValue(key, out value) ? value : null;
            }
        }
    }

    /// <summary>
    /// What a navigation hands to the views: its parameters and its region.
    /// </summary>
    public class NavigationContext
    {
        /// <summary>
        /// Creates the context of a navigation in <paramref name="region"/>.
        /// </summary>
        public NavigationContext(IRegion region, NavigationParameters parameters)
        {
            Region = region;
            Parameters = parameters ?? new NavigationParameters();
        }

        /// <summary>
        /// Gets the region that is navigated.
        /// </summary>
        public IRegion Region { get; }

        /// <summary>
        /// Gets the parameters of the navigation.
        /// </summary>
        public NavigationParameters Parameters { get; }
    }

    /// <summary>
    /// A view, or the data context of a view, that takes part in navigation.
    /// </summary>
    public interface INavigationAware
    {
        /// <summary>
        /// Whether this view serves the navigation.
        /// </summary>
        bool IsNavigationTarget(NavigationContext navigationContext);

        /// <summary>
        /// Called when the view becomes the active one.
        /// </summary>
        void OnNavigatedTo(NavigationContext navigationContext);

        /// <summary>
        /// Called when another view replaces this one.
        /// </summary>
        void OnNavigatedFrom(NavigationContext navigationContext);
    }
}
