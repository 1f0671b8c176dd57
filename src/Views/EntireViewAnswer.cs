namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    using IXVEVO.Valvara.AutoOverclockingModule.Enums;
    using IXVEVO.Valvara.AutoOverclockingModule.Models;
    using Prism.Regions;

    /// <summary>
    /// What a view in EntireRegion keeps from the navigation to it: the parameter that it answers
    /// through and the region that it closes itself in. A view that needs nothing more on
    /// navigation takes it as its data context.
    /// </summary>
    internal class EntireViewAnswer : INavigationAware
    {
        private readonly object _view;
        private EntireViewParameter _parameter;
        private IRegion _region;

        /// <summary>
        /// Initializes a new instance of the <see cref="EntireViewAnswer"/> class for <paramref name="view"/>.
        /// </summary>
        public EntireViewAnswer(object view)
        {
            _view = view;
        }

        /// <inheritdoc/>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Keeps the <see cref="EntireViewParameter"/> under "CallbackParameter" and the region.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _parameter = navigationContext.Parameters["CallbackParameter"] as EntireViewParameter;
            _region = navigationContext.Region;
        }

        /// <inheritdoc/>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Hands <paramref name="action"/> back, then closes the view.
        /// </summary>
        public void Answer(ButtonActions action)
        {
            _parameter?.OnButtonAction(action, null);
            _region?.Deactivate(_view);
        }
    }
}
