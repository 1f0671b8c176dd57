/*
 * Confirmation overlay that the module adds to "EntireRegion". When navigated to, it passes the
 * context to an EntireViewAnswer helper and then shows a confirmation text from resources, chosen
 * by a navigation parameter. Clicking Apply or Cancel sends the matching ButtonActions value back
 * through the same helper.
 */
using IXVEVO.Valvara.AutoOverclockingModule.Enums;
using Prism.Regions;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.Valvara.AutoOverclockingModule.Views
{
    /// <summary>
    /// Interaction logic for AutoOverclockingConfirmOCControl.xaml
    /// </summary>
    public partial class AutoOverclockingConfirmOCControl : UserControl, INavigationAware
    {
        /// <summary>
        /// Built with this view as its argument; each answer given later goes through this one
        /// helper.
        /// </summary>
        private readonly EntireViewAnswer _answer;

        public AutoOverclockingConfirmOCControl()
        {
            InitializeComponent();
            _answer = new EntireViewAnswer(this);
            // Button captions come from the resources in code, so they follow the resource
            // culture.
            applyButton.Content = Properties.Resources.Text_Apply;
            cancelButton.Content = Properties.Resources.Text_Cancel;
        }

        /// <inheritdoc/>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true tells Prism to reuse this one instance for every navigation to it,
            // instead of creating a new view.
            return true;
        }

        /// <summary>
        /// Keeps the answer's parameter and tells what is confirmed: the text of the control that
        /// is named under this view's own name.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _answer.OnNavigatedTo(navigationContext);
            // The resource key is "Text_Confirm_" followed by the parameter value: a value V gives
            // the key Text_Confirm_V.
            customTextBlock.Text = Properties.Resources.ResourceManager.GetString("Text_Confirm_" + navigationContext.Parameters[nameof(AutoOverclockingConfirmOCControl)]);
        }

        /// <inheritdoc/>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        private void OnApplyClick(object sender, RoutedEventArgs e)
        {
            _answer.Answer(ButtonActions.APPLY);
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            _answer.Answer(ButtonActions.CANCEL);
        }
    }
}
