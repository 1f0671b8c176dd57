namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    using IXVEVO.Valvara.AutoOverclockingModule.Enums;
    using IXVEVO.Valvara.AutoOverclockingModule.Models;
    using Prism.Regions;

    /// <summary>
    /// What a view in EntireRegion keeps from the navigation to it: the parameter that it answers
    /// through and the region that it closes itself in.
    /// </summary>
    internal class EntireViewAnswer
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

        /// <summary>
        /// Keeps the <see cref="EntireViewParameter"/> under "CallbackParameter" and the region.
        /// </summary>
        public void Read(NavigationContext navigationContext)
        {
            _parameter = navigationContext.Parameters["CallbackParameter"] as EntireViewParameter;
            _region = navigationContext.Region;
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
