namespace IXVEVO.Valvara.Core.UI.Common.Events
{
    using System.Collections.ObjectModel;
    using IXVEVO.Valvara.Core.UI.Common.Models;
    using Prism.Events;

    /// <summary>
    /// Published with the tabs that the shell shows for the page, or null for none.
    /// </summary>
    public class ThirdMenuChange : PubSubEvent<ObservableCollection<IMenuItem>>
    {
    }
}
