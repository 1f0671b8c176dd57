namespace IXVEVO.Valvara.Core.UI.Common.Models
{
    using System;
    using System.Windows;

    /// <summary>
    /// Holds the common styles.
    /// </summary>
    public static class ResourceDictionaryHelper
    {
        private static ResourceDictionary _resourceDictionary;

        /// <summary>
        /// Gets the common styles: InfoChartTextStyle, EnhanceTextStyle, BarChartTextStyle.
        /// </summary>
        public static ResourceDictionary ResourceDictionary => _resourceDictionary ?? (_resourceDictionary = new ResourceDictionary
        {
            Source = new Uri("/IXVEVO.Valvara.Core.UI.Common;component/Styles.xaml", UriKind.Relative),
        });
    }
}
