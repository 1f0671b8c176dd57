namespace IXVEVO.Valvara.Core.UI.Common.ViewModels
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows.Data;
    using System.Windows.Media;
    using IXVEVO.Valvara.Core.UI.Common.Models;
    using Prism.Mvvm;

    /// <summary>
    /// The base of a chart of live values and their history. A derived class samples in
    /// <see cref="MonitorWorker"/>, which its view starts.
    /// </summary>
    public class BaseHistoryChartControlViewModel : BindableBase
    {
        /// <summary>
        /// The lock that guards <see cref="HistoryCollection"/>; whoever changes it holds this lock.
        /// </summary>
        protected readonly object _historyLock = new object();
        private ObservableCollection<TestConfigStruct> _historyCollection;

        /// <summary>
        /// Whether the pointer is over the history line; the live values then stay as they are.
        /// </summary>
        protected bool _isMouseOverLine;

        /// <summary>Gets or sets the live values.</summary>
        public ObservableCollection<RealTimeStruct> RealTimeCollection { get; set; }

        /// <summary>
        /// Gets or sets the samples. They are added from worker threads, so a view may bind to it
        /// from its own.
        /// </summary>
        public ObservableCollection<TestConfigStruct> HistoryCollection
        {
            get => _historyCollection;
            set
            {
                if (value != null)
                    BindingOperations.EnableCollectionSynchronization(value, _historyLock);
                SetProperty(ref _historyCollection, value);
            }
        }

        /// <summary>Gets the cancellable worker that samples.</summary>
        public BackgroundWorker MonitorWorker { get; } = new BackgroundWorker { WorkerSupportsCancellation = true };

        /// <summary>Sets whether the pointer is over the history line.</summary>
        public bool IsMouseOverLine { set => _isMouseOverLine = value; }

        /// <summary>
        /// Gives a left-to-right gradient from <paramref name="startHex"/> to
        /// <paramref name="endHex"/>, which it reaches at <paramref name="endOffset"/>.
        /// </summary>
        protected Brush GetGradientBrushByHex(string startHex, string endHex, double endOffset)
        {
            var brush = new LinearGradientBrush { StartPoint = new System.Windows.Point(0, 0), EndPoint = new System.Windows.Point(1, 0) };
            brush.GradientStops.Add(new GradientStop((Color)ColorConverter.ConvertFromString(startHex), 0));
            brush.GradientStops.Add(new GradientStop((Color)ColorConverter.ConvertFromString(endHex), endOffset));
            return brush;
        }
    }
}
