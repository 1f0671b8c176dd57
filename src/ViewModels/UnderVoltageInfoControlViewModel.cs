/*
 * Drives a CPU undervolting stress test and shows its live and saved results. A background worker
 * samples voltage, frequency and temperature once a second, either through the model's XTU
 * monitors (MSR view) or its BIOS monitor. Each sample goes into a capped chart history and, while
 * a stress run is active, into a per-test sample list. StartRunTest launches the first one-core
 * run, and each time a run ends the stress callback advances _testStage and starts the next run;
 * in the MSR view it also changes the voltage offset between runs. After the last run the samples
 * are averaged on the UI dispatcher and written to two bound result collections. Those results are
 * saved under a current-user registry key, read back on the next construction and colored by
 * comparing the default runs with the offset runs.
 */
namespace IXVEVO.Valvara.AutoOverclockingModule.ViewModels
{
    using IXVEVO.Valvara.AutoOverclockingModule.Models;
    using IXVEVO.Valvara.AutoOverclockingModule.Models.UnderVoltage;
    using IXVEVO.Valvara.AutoOverclockingModule.Properties;
    using IXVEVO.Valvara.Core.Common;
    using IXVEVO.Valvara.Core.Common.Events;
    using IXVEVO.Valvara.Core.Common.Extensions;
    using IXVEVO.Valvara.Core.Common.IntelSDK.Models;
    using IXVEVO.Valvara.Core.Common.PowerControl.Enum;
    using IXVEVO.Valvara.Core.Common.Storage;
    using IXVEVO.Valvara.Core.UI.Common.Models;
    using IXVEVO.Valvara.Core.UI.Common.ViewModels;
    using IXVEVO.Valvara.Features.Services.Profiles.Common;
    using Microsoft.Win32;
    using Valvara.Core.Common.Utilities;
    using Prism.Events;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Defines a view model class to undervolting data.
    /// </summary>
    public class UnderVoltageInfoControlViewModel : BaseHistoryChartControlViewModel
    {
        /// <summary>
        /// Gets or sets a value indicating progress text in underVoltage view.
        /// </summary>
        public IMenuItem ProgressText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating progress value in underVoltage view.
        /// </summary>
        public IMenuItem ProgressValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating Test data in underVoltage view.
        /// </summary>
        public ObservableCollection<PopupData> TestResultCollection { get; set; }

        /// <summary>
        /// Gets or sets a value indicating Enhance data in underVoltage view.
        /// </summary>
        public ObservableCollection<PopupData> EnhanceResultCollection { get; set; }

        /// <summary>
        /// The auto overclocking model.
        /// </summary>
        protected IAutoOverclockingControlModel _model;

        private const uint CPUUsage = 0;
        /// <summary>
        /// Monitor IDs passed to GetXTUMonitorValue in the MSR sampling path, one for each
        /// real-time readout.
        /// </summary>
        private const uint CPUTemperature = 0xA1000001;
        private const uint CPUCoreVoltage = 0xA5000004;
        private const uint CPUFrequency = 5;

        /// <summary>
        /// Fixed 14-digit timestamp layout. A result's time is stored in this form under registry
        /// value "T" and parsed back with the same layout and the invariant culture, so the display
        /// culture never affects what is saved.
        /// </summary>
        private const string DateTimeFormat = "yyyyMMddHHmmss";
        /// <summary>
        /// Name of the subkey under the UnderVolting key that holds every saved result value (T, O,
        /// ET, EF, DEFT, DEFF, AT, MF, AV).
        /// </summary>
        private const string REG_KEY_TEST_DATA = "TestData";

        /// <summary>
        /// Core voltage offset of the current profile multiplied by 1000, set by StartRunTest; an
        /// offset of -0.050 gives -50. It is applied to hardware before each offset run in the MSR
        /// view and restored by StopRunTest. Zero means the profile holds no offset, and then no
        /// test is started.
        /// </summary>
        private decimal customVoltage = 0;
        /// <summary>
        /// Run length passed to every CPUBurningStart call, both at the first start and for each
        /// later stage.
        /// </summary>
        private const int testTime = 60000;
        // 60*10 =600S
        private const int maxHistory = 600;
        /// <summary>
        /// Placeholder shown when no saved result exists. SendGAData compares the voltage-offset
        /// text with it to tell whether a saved result is present.
        /// </summary>
        private const string NAString = "N/A";
        /// <summary>
        /// Count of running-state callbacks since the last reset. It is converted to the progress
        /// percentage and cleared by SetFlagsToDefault and at test completion.
        /// </summary>
        private int progressCount = 0;
        /// <summary>
        /// Client used to switch the fan/performance mode when a test starts and to restore the
        /// saved mode afterwards.
        /// </summary>
        private ValvaraHsaClient _valvaraHsaClient;

        /// <summary>
        /// The stages of the stress test.
        /// </summary>
        private enum TestStage
        {
            /// <summary>
            /// One core at the default voltage.
            /// </summary>
            OneCoreDefault,

            /// <summary>
            /// One core at the user's offset.
            /// </summary>
            OneCoreCustom,

            /// <summary>
            /// All cores at the default voltage.
            /// </summary>
            AllCoreDefault,

            /// <summary>
            /// All cores at the user's offset.
            /// </summary>
            AllCoreCustom
        }

        /// <summary>
        /// Gets or sets a value Storage.
        /// </summary>
        private IStorage storage;

        /// <summary>
        /// Gets or sets a value of Test Config .
        /// </summary>
        private TestConfigStress testConfig;

        /// <summary>
        /// Gets or sets a value of Test Config List.
        /// </summary>
        private List<TestConfigStruct> _testConfigData;

        /// <summary>
        /// Names the stress run that has just ended. OnStressTestCallBack switches on it to choose
        /// the next run, so it must be OneCoreDefault when the first run is started;
        /// SetFlagsToDefault sets it so.
        /// </summary>
        private TestStage _testStage;

        /// <summary>
        /// Result data set .
        /// </summary>
        private class ResultDataSet
        {
            /// <summary>
            /// Gets or sets a value of AvgVoltage.
            /// </summary>
            public double AvgVoltage { get; set; }

            /// <summary>
            /// Gets or sets a value of MaxFrequency.
            /// </summary>
            public double MaxFrequency { get; set; }

            /// <summary>
            /// Gets or sets a value of AvgTemperature.
            /// </summary>
            public double AvgTemperature { get; set; }

            /// <summary>
            /// Gets or sets a value of EnhFrequency.
            /// </summary>
            public double EnhFrequency { get; set; }

            /// <summary>
            /// Gets or sets a value of EnhTemperature.
            /// </summary>
            public double EnhTemperature { get; set; }

            /// <summary>
            /// Gets or sets a value of DefFrequency.
            /// </summary>
            public double DefFrequency { get; set; }

            /// <summary>
            /// Gets or sets a value of DefTemperature.
            /// </summary>
            public double DefTemperature { get; set; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnderVoltageInfoControlViewModel"/> class.
        /// </summary>
        /// <param name="model">Save model object.</param>
        public UnderVoltageInfoControlViewModel(IAutoOverclockingControlModel model)
        {
            _model = model;
            _valvaraHsaClient = new ValvaraHsaClient();
            // No initializer sets storage, so at this point the branch always runs. It creates the
            // PerformanceControl profile storage whose "Mode" value SetPerformanceModeBack reads.
            if (storage == null)
            {
                storage = ProfileService.ProfileFactory.CreateProfileStorage("PerformanceControl", null);
            }

            // The three real-time entries are indexed by RtIdxEnum casts here and in the sampling
            // methods, so the entry order in GetRealTimeCollection has to match those indices.
            RealTimeCollection = GetRealTimeCollection();

            RealTimeCollection[(int)RtIdxEnum.CpuTemp].ValueString.MenuAutomationId = "UndervoltingVTStatusCpuTemp";
            RealTimeCollection[(int)RtIdxEnum.CpuSpeed].ValueString.MenuAutomationId = "UndervoltingVTStatusCpuSpeed";
            RealTimeCollection[(int)RtIdxEnum.CpuVoltage].ValueString.MenuAutomationId = "UndervoltingVTStatusCpuVoltage";
            // Attaches the one-second sampling loop to the inherited worker. Nothing in this class
            // starts the worker; the loop only reacts to cancellation.
            MonitorWorker.DoWork += MonitorWorker_DoWork;

            // load XTU OC Driver
            _model.StartIntelOCMonitors();

            // The sample list must exist before a run starts, because the sampling tasks append to
            // it whenever a stress run is active.
            _testConfigData = new List<TestConfigStruct>();
            testConfig = new TestConfigStress();
            // Registers the single callback that both reports progress and, when a run ends,
            // advances the test stages.
            testConfig.SetTestConfigCallBack(OnStressTestCallBack);

            // Both collections are filled from the saved registry result or with N/A placeholders,
            // and the bars are colored only when both reads succeed. ReadEnhanceDataFromRegistry
            // can succeed only in the MSR view with estimate values saved, so in the BIOS view
            // this branch is never taken.
            TestResultCollection = GetTestResultCollection(out bool isReadValue);
            EnhanceResultCollection = GetEnhanceResultCollection(out bool isEnhanceValue);
            if (isReadValue && isEnhanceValue)
            {
                // set enhance view
                SetEnhanceDataToView(EnhanceResultCollection, TestResultCollection);
            }

            // The progress label stays disabled until StartRunTest enables it. Completion, a zero
            // offset and StopRunTest disable it again.
            ProgressText = new MenuItem
            {
                MenuName = Resources.Text_Undervolting_Testing,
                MenuStyle = ResourceDictionaryHelper.ResourceDictionary["InfoChartTextStyle"] as Style,
                MenuEnabled = false,
            };
            // The progress number starts at 100 and is reset to 0 by StartRunTest.
            ProgressValue = new MenuItem
            {
                MenuName = Number.HundredValue.ToString(),
                MenuStyle = ResourceDictionaryHelper.ResourceDictionary["InfoChartTextStyle"] as Style,
            };

            // Chart history shared with the sampling tasks, which read its last entry and append
            // to it under the history lock; it holds at most maxHistory samples.
            HistoryCollection = new ObservableCollection<TestConfigStruct>();
        }

        /// <summary>
        /// set test result view data.
        /// </summary>
        /// <returns>Test result collection.</returns>
        private ObservableCollection<PopupData> GetTestResultCollection(out bool isReadValue)
        {
            // Placeholders or saved values are added to the new collection in place, and the out
            // flag reports whether a saved result was found.
            var collection = new ObservableCollection<PopupData>();
            isReadValue = ReadTestDataFromRegistry(collection);
            return collection;
        }

        /// <summary>
        /// Same pattern as GetTestResultCollection for the estimate rows. The flag is true only
        /// when ReadEnhanceDataFromRegistry found saved estimate values.
        /// </summary>
        private ObservableCollection<PopupData> GetEnhanceResultCollection(out bool isReadValue)
        {
            var collection = new ObservableCollection<PopupData>();
            isReadValue = ReadEnhanceDataFromRegistry(collection);
            return collection;
        }

        /// <summary>
        /// stress call back method.
        /// </summary>
        /// <param name="isRunningTest">bool value ( true = running, false = not running.</param>
        /// <param name="percent">int value.</param>
        private void OnStressTestCallBack(bool isRunningTest, int percent)
        {
            // Calls with isRunningTest true only move the progress number. A call with false is
            // treated as the end of the current run and decides what runs next.
            if (isRunningTest)
            {
                progressCount++;
                if (progressCount % 30 == 0)
                {
                    // The number is updated on every 30th call: the count is halved, 5 is
                    // subtracted and the result is capped at 100. After 30 calls it shows 15 - 5 =
                    // 10, after 210 calls 105 - 5 = 100, and after 240 calls 115 is capped to 100.
                    // The count keeps rising across all stages, because it is reset only when a
                    // test starts, finishes or is stopped.
                    int progress = progressCount / 2 - Number.FiveValue;
                    if (progress > Number.HundredValue)
                    {
                        progress = Number.HundredValue;
                    }
                    ProgressValue.MenuName = progress.ToString();
                }
            }
            else
            {
                bool result = false;
                // The view is checked at each run end. The MSR sequence changes the voltage offset
                // between four runs, while the BIOS sequence runs three times without touching the
                // voltage.
                if (_model.GetOCUVGUIView() == OCUVGUIView.MSR)
                {
                    result = RunTestalgorithmV1(_testStage);
                }
                else
                {
                    result = RunTestalgorithmV2(_testStage);
                }

                // Only the final stage returns true. Earlier stages have already started the next
                // run and leave the progress state alone.
                if (result)
                {
                    //// update chart left bar
                    OverclockingIntelEvent<OCEvtStruct>.Instance.Publish(
                    new OCEvtStruct()
                    {
                        ocEvtEnum = BenchmarkEnum.BenchmarkComplete,
                        ocEvtData = percent,
                    });
                    // Hides the progress label, shows 100 and clears the call count, so the next
                    // test starts its progress from zero.
                    ProgressText.MenuEnabled = false;
                    ProgressValue.MenuName = Number.HundredValue.ToString();
                    progressCount = 0;
                }
            }
        }

        /// <summary>
        /// RunTest Algorithm.
        ///  MSR
        ///  OC and UV enabled or OC and UV disabled
        ///
        /// </summary>
        private bool RunTestalgorithmV1(TestStage testStage)
        {
            // StartRunTest starts the first run (one core, offset 0), and each case below handles
            // the end of one run by setting the voltage for the next run and starting it. The runs
            // therefore go one core at 0, one core at the offset, all cores at 0, then all cores
            // at the offset. This order must match the sample windows in
            // GetAvgDataFromTestConfigData.
            bool isFinishedTest = false;
            switch (_testStage)
            {
                case TestStage.OneCoreDefault:
                    // The one-core run at offset 0 has just ended, so the profile offset is
                    // applied and the one-core run is repeated.
                    SetInfoVoltageToHW(customVoltage);
                    RunStressWithCoreNumber(Number.OneValue, testTime);
                    _testStage = TestStage.OneCoreCustom;
                    break;

                case TestStage.OneCoreCustom:
                    // Back to offset 0 for the first all-core run, with Environment.ProcessorCount
                    // as the core count.
                    SetInfoVoltageToHW(Number.ZeroValue);
                    RunStressWithCoreNumber(Environment.ProcessorCount, testTime);
                    _testStage = TestStage.AllCoreDefault;
                    break;

                case TestStage.AllCoreDefault:
                    // The offset is applied again for the last all-core run.
                    SetInfoVoltageToHW(customVoltage);
                    RunStressWithCoreNumber(Environment.ProcessorCount, testTime);
                    _testStage = TestStage.AllCoreCustom;
                    break;

                case TestStage.AllCoreCustom:
                    // All four runs are done. The load is stopped and the results are computed and
                    // saved on the UI dispatcher; the hardware stays at the offset set for the
                    // last run.
                    testConfig.CPUStressExit();
                    SetBarChartDataToTestBarsCollection();
                    isFinishedTest = true;
                    break;

                default:
                    break;
            }

            return isFinishedTest;
        }

        /// <summary>
        /// RunTest Algorithm.
        /// BIOS
        /// OC+UV disable
        /// OC+UV enable
        /// OC disable
        /// UV disable
        ///
        /// </summary>
        private bool RunTestalgorithmV2(TestStage testStage)
        {
            // The BIOS sequence never changes the voltage. StartRunTest starts one core, this case
            // repeats one core, and then one all-core run follows, three runs in all; _testStage
            // never reaches OneCoreCustom on this path.
            bool isFinishedTest = false;
            switch (_testStage)
            {
                case TestStage.OneCoreDefault:
                    RunStressWithCoreNumber(Number.OneValue, testTime);
                    _testStage = TestStage.AllCoreDefault;
                    break;

                case TestStage.AllCoreDefault:
                    RunStressWithCoreNumber(Environment.ProcessorCount, testTime);
                    _testStage = TestStage.AllCoreCustom;
                    break;

                case TestStage.AllCoreCustom:
                    // Stops the load and averages every sample collected across the three runs.
                    testConfig.CPUStressExit();
                    SetBarChartDataToTestBarsCollectionBIOS();
                    isFinishedTest = true;
                    break;

                default:
                    break;
            }

            return isFinishedTest;
        }

        /// <summary>
        /// Set flag to first stage.
        /// </summary>
        private void SetFlagsToDefault()
        {
            // Rewinds the stage machine to the state expected when the first run ends, drops the
            // samples of any earlier test and restarts the progress count. It is called before a
            // test starts, after results are saved and when a test is stopped.
            _testStage = TestStage.OneCoreDefault;
            if (_testConfigData.Count > 0)
            {
                _testConfigData.Clear();
            }

            progressCount = 0;
        }

        /// <summary>
        /// Run test with core number.
        /// </summary>
        /// <param name="processorCount">CPU core number.</param>
        /// <param name="setTime">setTime.</param>
        private void RunStressWithCoreNumber(int processorCount, uint setTime)
        {
            // stop first
            testConfig.CPUStressExit();
            // Every later stage goes through here, so a new run never starts on top of the
            // previous one; the pause separates the exit from the next start.
            Thread.Sleep(200);
            testConfig.CPUBurningStart(processorCount, setTime);
        }

        /// <summary>
        /// Set CPU test data to 4 data bar chart collection.
        /// </summary>
        private void SetBarChartDataToTestBarsCollection()
        {
            // Runs on the WPF dispatcher so the collections bound to the view are changed on the
            // UI thread. If averaging fails, the lambda returns at once: nothing is shown or
            // saved, and the stage reset and performance-mode restore at its end are skipped as
            // well.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                ResultDataSet resultDataset = new ResultDataSet();

                if (!GetAvgDataFromTestConfigData(resultDataset))
                {
                    return;
                }

                AutoOverclockingPreset enhanceData = _model.GetCurrentProfile();

                DateTime currentTime = DateTime.Now;
                // The time row shows the local short date and time, while MenuData keeps the
                // fixed-layout stamp that SaveDataToRegistry writes as "T".
                PopupData timeData = GetTestResultData(currentTime.ToShortDateString() + " " + currentTime.ToShortTimeString(), string.Empty, false, false);
                timeData.PopupValue.MenuData = currentTime.ToString(DateTimeFormat);

                // Both collections are cleared and rebuilt in a fixed row order.
                // SetEnhanceDataToView, SaveDataToRegistry and SendGAData read them back by
                // TestValueEnum and PopupPresetEnum index.
                EnhanceResultCollection.Clear();
                TestResultCollection.Clear();

                // Test rows, each with a visible enhance bar: average temperature of the one-core
                // offset run, peak frequency of the all-core default run, and average voltage of
                // the one-core offset run.
                TestResultCollection.Add(GetTestResultData(Resources.Text_Undervolting_Avg_Temp, resultDataset.AvgTemperature.ToString(), false, true));
                TestResultCollection.Add(GetTestResultData(Resources.Text_Undervolting_Max_Freq, resultDataset.MaxFrequency.ToString("0.00", AutoOverclockingConsts.MathCultureInfo), false, true));
                TestResultCollection.Add(GetTestResultData(Resources.Text_Undervolting_Avg_Voltage, resultDataset.AvgVoltage.ToString("0.00", AutoOverclockingConsts.MathCultureInfo), false, true));

                // Added test time
                EnhanceResultCollection.Add(timeData);

                // The estimate rows follow the time row: the profile offset, an empty estimate
                // header, and then temperature and frequency.
                EnhanceResultCollection.Add(GetTestResultData(Resources.Text_CoreVoltageOffset, enhanceData.CoreVoltage.ToString("0.000"), false, false));
                EnhanceResultCollection.Add(GetTestResultData(Resources.Text_Undervolting_Estimated, string.Empty, false, false));

                // Positive differences get an explicit plus sign, while negative numbers already
                // carry a minus. The value text holds the difference and MenuData holds the
                // default-run figure used as the percentage base.
                string strValue = resultDataset.EnhTemperature.ToString(AutoOverclockingConsts.MathCultureInfo);
                if (resultDataset.EnhTemperature > Number.ZeroValue)
                {
                    strValue = "+" + strValue;
                }

                PopupData data = GetTestResultData(Resources.Text_Undervolting_Avg_Temp, strValue, false, false);
                // The default temperature is rounded for display and storage, so a default average
                // of 78.4 gives MenuData "78". SetEnhanceDataToView divides by this rounded
                // figure.
                data.PopupValue.MenuData = Math.Round(resultDataset.DefTemperature).ToString(AutoOverclockingConsts.MathCultureInfo);
                EnhanceResultCollection.Add(data);

                // The frequency difference keeps two decimals, so 0.15 becomes "+0.15". MenuData
                // holds the default all-core average, also with two decimals.
                strValue = resultDataset.EnhFrequency.ToString("0.00", AutoOverclockingConsts.MathCultureInfo);
                if (resultDataset.EnhFrequency > Number.ZeroValue)
                {
                    strValue = "+" + strValue;
                }

                data = GetTestResultData(Resources.Text_Undervolting_Max_Freq, strValue, false, false);
                data.PopupValue.MenuData = resultDataset.DefFrequency.ToString("0.00", AutoOverclockingConsts.MathCultureInfo);
                EnhanceResultCollection.Add(data);

                // save data
                SaveDataToRegistry(EnhanceResultCollection, TestResultCollection);

                // set enhance view
                SetEnhanceDataToView(EnhanceResultCollection, TestResultCollection);

                // set all flag to color 1.
                SetFlagsToDefault();

                // Restores the performance mode saved in profile storage, replacing the fan mode
                // that StartRunTest set.
                SetPerformanceModeBack();
            }));
        }

        /// <summary>
        /// Set CPU test data to 4 data bar chart collection.
        /// </summary>
        private void SetBarChartDataToTestBarsCollectionBIOS()
        {
            // BIOS counterpart of SetBarChartDataToTestBarsCollection. It averages every collected
            // sample and builds only the time and offset estimate rows, so the estimate collection
            // has two entries. GetAvgDataFromTestConfigDataBIOS always returns true, so this early
            // return is never taken.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                ResultDataSet resultDataset = new ResultDataSet();

                if (!GetAvgDataFromTestConfigDataBIOS(resultDataset))
                {
                    return;
                }

                var enhanceData = _model.GetCurrentProfile();

                DateTime currentTime = DateTime.Now;
                PopupData timeData = GetTestResultData(currentTime.ToShortDateString() + " " + currentTime.ToShortTimeString(), string.Empty, false, false);
                timeData.PopupValue.MenuData = currentTime.ToString(DateTimeFormat);

                EnhanceResultCollection.Clear();
                TestResultCollection.Clear();

                TestResultCollection.Add(GetTestResultData(Resources.Text_Undervolting_Avg_Temp, resultDataset.AvgTemperature.ToString(), false, true));
                TestResultCollection.Add(GetTestResultData(Resources.Text_Undervolting_Max_Freq, resultDataset.MaxFrequency.ToString("0.00", AutoOverclockingConsts.MathCultureInfo), false, true));
                TestResultCollection.Add(GetTestResultData(Resources.Text_Undervolting_Avg_Voltage, resultDataset.AvgVoltage.ToString("0.00", AutoOverclockingConsts.MathCultureInfo), false, true));

                // Added test time
                EnhanceResultCollection.Add(timeData);

                // No estimate rows are added here. SaveDataToRegistry writes ET, EF, DEFT and DEFF
                // only in the MSR view, so these two rows are all it reads in this view.
                EnhanceResultCollection.Add(GetTestResultData(Resources.Text_CoreVoltageOffset, enhanceData.CoreVoltage.ToString("0.000"), false, false));

                // save data
                SaveDataToRegistry(EnhanceResultCollection, TestResultCollection);

                // set enhance view
                SetEnhanceDataToView(EnhanceResultCollection, TestResultCollection);

                // set all flag to color 1.
                SetFlagsToDefault();

                SetPerformanceModeBack();
            }));
        }

        /// <summary>
        /// Set 4 color for data bar chart on view.
        /// </summary>
        /// <param name="enhanceResultCollection">Enhance data.</param>
        /// <param name="testResultCollection">Test data.</param>
        private void SetEnhanceDataToView(ObservableCollection<PopupData> enhanceResultCollection, ObservableCollection<PopupData> testResultCollection)
        {
            // Bars are sized and colored only in the MSR view; the style loop at the end runs in
            // both views. This branch expects the five-row estimate layout and the three-row test
            // layout.
            if (_model.GetOCUVGUIView() == OCUVGUIView.MSR)
            {
                // The signed differences come from the row text and the default-run figures from
                // MenuData. The same code therefore works on freshly computed rows and on rows
                // read back from the registry.
                double enhTemp = _model.GetStringToDouble(enhanceResultCollection[(int)PopupPresetEnum.TempOffset].PopupValue.MenuName);
                double enhFreq = _model.GetStringToDouble(enhanceResultCollection[(int)PopupPresetEnum.FreqOffset].PopupValue.MenuName);
                double orgTemp = _model.GetStringToDouble(enhanceResultCollection[(int)PopupPresetEnum.TempOffset].PopupValue.MenuData);
                double orgFreq = _model.GetStringToDouble(enhanceResultCollection[(int)PopupPresetEnum.FreqOffset].PopupValue.MenuData);

                SolidColorBrush greenBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#8ddf00");
                SolidColorBrush redBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#ee212e");

                // Bar width is the difference as a percentage of the default figure. A temperature
                // difference of -4 on a default of 80 gives 5, and a frequency difference of 0.12
                // on a default of 4.00 gives 3.
                double enhTempW = Math.Abs(enhTemp) / orgTemp * 100;
                double enhFreqW = Math.Abs(enhFreq) / orgFreq * 100;

                string enhTempS = string.Empty;
                string enhFreqS = string.Empty;

                // Lower temperature counts as good. A negative difference paints the temperature
                // bars and the voltage bar green and shows the happy-face icon; zero or above
                // paints them red with no icon. For -4 on 80 the label is "-5.0".
                if (enhTemp < Number.ZeroValue)
                {
                    testResultCollection[(int)TestValueEnum.AvgTemp].EnhanceBar.EnhanceColor = greenBrush; // green

                    testResultCollection[(int)TestValueEnum.AvgVoltage].EnhanceBar.EnhanceColor = greenBrush; // green

                    enhanceResultCollection[(int)PopupPresetEnum.TempOffset].EnhanceBar.EnhanceColor = greenBrush;
                    enhanceResultCollection[(int)PopupPresetEnum.TempOffset].PopupValue.MenuImage = "/IXVEVO.Valvara.AutoOverclockingModule;component/Assets/icon_happy face@3x.png";

                    enhTempS = (enhTempW * Number.MinusOne).ToString("0.0", AutoOverclockingConsts.MathCultureInfo);
                }
                else
                {
                    testResultCollection[(int)TestValueEnum.AvgTemp].EnhanceBar.EnhanceColor = redBrush; // red

                    testResultCollection[(int)TestValueEnum.AvgVoltage].EnhanceBar.EnhanceColor = redBrush; // red

                    enhanceResultCollection[(int)PopupPresetEnum.TempOffset].EnhanceBar.EnhanceColor = redBrush;
                    enhanceResultCollection[(int)PopupPresetEnum.TempOffset].PopupValue.MenuImage = string.Empty;

                    enhTempS = "+" + enhTempW.ToString("0.0", AutoOverclockingConsts.MathCultureInfo);
                }

                // Frequency is judged the other way round: a negative difference is red, and zero
                // or above is green with the icon. For 0.12 on 4.00 the label is "+3.0".
                if (enhFreq < Number.ZeroValue)
                {
                    testResultCollection[(int)TestValueEnum.MaxFreq].EnhanceBar.EnhanceColor = redBrush; // red

                    enhanceResultCollection[(int)PopupPresetEnum.FreqOffset].EnhanceBar.EnhanceColor = redBrush;
                    enhanceResultCollection[(int)PopupPresetEnum.FreqOffset].PopupValue.MenuImage = string.Empty;

                    enhFreqS = (enhFreqW * Number.MinusOne).ToString("0.0", AutoOverclockingConsts.MathCultureInfo);
                }
                else
                {
                    testResultCollection[(int)TestValueEnum.MaxFreq].EnhanceBar.EnhanceColor = greenBrush; // green

                    enhanceResultCollection[(int)PopupPresetEnum.FreqOffset].EnhanceBar.EnhanceColor = greenBrush;
                    enhanceResultCollection[(int)PopupPresetEnum.FreqOffset].PopupValue.MenuImage = "/IXVEVO.Valvara.AutoOverclockingModule;component/Assets/icon_happy face@3x.png";

                    enhFreqS = "+" + enhFreqW.ToString("0.0", AutoOverclockingConsts.MathCultureInfo);
                }

                // The voltage bar only borrows the temperature color; its width is fixed at zero.
                testResultCollection[(int)TestValueEnum.AvgTemp].EnhanceBar.EanhanceWidth = enhTempW;
                testResultCollection[(int)TestValueEnum.MaxFreq].EnhanceBar.EanhanceWidth = enhFreqW;
                testResultCollection[(int)TestValueEnum.AvgVoltage].EnhanceBar.EanhanceWidth = Number.ZeroValue;

                enhanceResultCollection[(int)PopupPresetEnum.TempOffset].EnhanceBar.EanhanceWidth = enhTempW;
                enhanceResultCollection[(int)PopupPresetEnum.FreqOffset].EnhanceBar.EanhanceWidth = enhFreqW;
                enhanceResultCollection[(int)PopupPresetEnum.TempOffset].EnhanceBar.EnhanceValue = enhTempS;
                enhanceResultCollection[(int)PopupPresetEnum.FreqOffset].EnhanceBar.EnhanceValue = enhFreqS;
            }

            // set default show 4 data.
            for (int i = 1; i < enhanceResultCollection.Count; i++)
            {
                // Every row from index 1 onward gets the enhance text style. Index 0, the time
                // row, keeps the bar-chart style set by GetTestResultData.
                enhanceResultCollection[i].PopupKey.MenuStyle = ResourceDictionaryHelper.ResourceDictionary["EnhanceTextStyle"] as Style;
            }
        }

        /// <summary>
        /// Get data bar chart struct data.
        /// </summary>
        /// <param name="keyString">info string.</param>
        /// <param name="valueString">value string.</param>
        /// <param name="isUnderLineVisible">bool value : visible.</param>
        /// <param name="isEnhanceVisible">bool value : Enhance visible.</param>
        /// <returns>Popup data struct.</returns>
        private PopupData GetTestResultData(string keyString, string valueString, bool isUnderLineVisible, bool isEnhanceVisible)
        {
            // Each row starts with a zero-width transparent enhance bar and an empty enhance
            // label, which SetEnhanceDataToView fills later. isUnderLineVisible drives the key's
            // MenuVisibility, and every caller here passes false.
            return new PopupData()
            {
                PopupKey = new MenuItem { MenuName = keyString, MenuStyle = ResourceDictionaryHelper.ResourceDictionary["BarChartTextStyle"] as Style, MenuVisibility = isUnderLineVisible },
                PopupValue = new MenuItem { MenuName = valueString },
                EnhanceBar = new EnhanceBarViewModel() { EanhanceWidth = Number.ZeroValue, Visible = isEnhanceVisible, EnhanceColor = Brushes.Transparent, EnhanceValue = string.Empty },
            };
        }

        /// <summary>
        /// Get Enhance data from registry.
        /// </summary>
        /// <param name="enhanceData">Enhance data.</param>
        /// <returns>bool, true: successful, false: failed.</returns>
        private bool ReadEnhanceDataFromRegistry(ObservableCollection<PopupData> enhanceData)
        {
            // Returns true only when a saved result exists, the view is MSR and estimate values
            // are stored. Every other path still fills the collection, so the view has rows to
            // show.
            bool isSuccess = false;
            // CreateSubKey opens the key or creates it if absent, so a first run sees an empty key
            // rather than a missing one.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\IXVEVO\\VALVARA Ally\\UnderVolting", true))
            using (RegistryKey subkey = key.CreateSubKey(REG_KEY_TEST_DATA, true))
            {
                // The time value "T" marks whether any result was saved. Without it, placeholders
                // are added: the time and offset rows, plus the header, temperature and frequency
                // rows in the MSR view, matching the layout built after a test.
                if (subkey.GetValue("T") == null)
                {
                    this.LogInfo(" ReadEnhanceDataFromRegistry [Null]");

                    enhanceData.Add(GetTestResultData(NAString, string.Empty, false, false)); // Current Time
                    enhanceData.Add(GetTestResultData(Resources.Text_CoreVoltageOffset, NAString, false, false));

                    if (_model.GetOCUVGUIView() == OCUVGUIView.MSR)
                    {
                        enhanceData.Add(GetTestResultData(Resources.Text_Undervolting_Estimated, string.Empty, false, false));
                        enhanceData.Add(GetTestResultData(Resources.Text_Undervolting_Avg_Temp, NAString, false, false));
                        enhanceData.Add(GetTestResultData(Resources.Text_Undervolting_Max_Freq, NAString, false, false));
                    }
                }
                else
                {
                    // Parsed with the same fixed layout and invariant culture used when saving,
                    // then shown in the current culture's short form. Stored text in any other
                    // layout makes ParseExact throw a FormatException.
                    DateTime parseTime = DateTime.ParseExact(subkey.GetValue("T").ToString(), DateTimeFormat, CultureInfo.InvariantCulture);
                    enhanceData.Add(GetTestResultData(parseTime.ToShortDateString() + " " + parseTime.ToShortTimeString(), string.Empty, false, false)); // Current Time

                    enhanceData.Add(GetTestResultData(Resources.Text_CoreVoltageOffset, subkey.GetValue("O").ToString(), false, false));

                    // A result saved from the BIOS view has no "ET". In the MSR view only the time
                    // and offset rows are then added, and the method returns false.
                    if (_model.GetOCUVGUIView() == OCUVGUIView.MSR && subkey.GetValue("ET") != null)
                    {
                        enhanceData.Add(GetTestResultData(Resources.Text_Undervolting_Estimated, string.Empty, false, false));

                        //// temprater.
                        double enhTemp = _model.GetStringToDouble(subkey.GetValue("ET").ToString());
                        // The sign is rebuilt after parsing, so positive values get a plus as they
                        // did before saving. The default-run figure goes back into MenuData for
                        // the percentage calculation.
                        string strValue = enhTemp.ToString(AutoOverclockingConsts.MathCultureInfo);
                        if (enhTemp > Number.ZeroValue)
                        {
                            strValue = "+" + strValue;
                        }

                        PopupData data1 = GetTestResultData(Resources.Text_Undervolting_Avg_Temp, strValue, false, false);
                        data1.PopupValue.MenuData = subkey.GetValue("DEFT").ToString();
                        enhanceData.Add(data1);

                        //// frequency.
                        double enhFreq = _model.GetStringToDouble(subkey.GetValue("EF").ToString());
                        strValue = enhFreq.ToString(AutoOverclockingConsts.MathCultureInfo);
                        if (enhFreq > Number.ZeroValue)
                        {
                            strValue = "+" + strValue;
                        }

                        PopupData data2 = GetTestResultData(Resources.Text_Undervolting_Max_Freq, strValue, false, false);
                        data2.PopupValue.MenuData = subkey.GetValue("DEFF").ToString();
                        enhanceData.Add(data2);

                        isSuccess = true;
                    }
                }

                subkey.Close();
            }

            return isSuccess;
        }

        /// <summary>
        /// Get Data from registry for view.
        /// </summary>
        /// <param name="data"> Data to view.</param>
        /// <returns>bool, true: successful, false: failed.</returns>
        private bool ReadTestDataFromRegistry(ObservableCollection<PopupData> data)
        {
            // Returns true when "T" is present, and the three test rows are then filled from AT,
            // MF and AV. Otherwise they get N/A placeholders; the enhance bars are visible in both
            // cases.
            bool isSuccess = false;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\IXVEVO\\VALVARA Ally\\UnderVolting", true))
            using (RegistryKey subkey = key.CreateSubKey(REG_KEY_TEST_DATA, true))
            {
                if (subkey.GetValue("T") == null)
                {
                    this.LogInfo(" ReadDataFromRegistry [Null]");
                    data.Add(GetTestResultData(Resources.Text_Undervolting_Avg_Temp, NAString, false, true));
                    data.Add(GetTestResultData(Resources.Text_Undervolting_Max_Freq, NAString, false, true));
                    data.Add(GetTestResultData(Resources.Text_Undervolting_Avg_Voltage, NAString, false, true));
                }
                else
                {
                    data.Add(GetTestResultData(Resources.Text_Undervolting_Avg_Temp, subkey.GetValue("AT").ToString(), false, true));
                    data.Add(GetTestResultData(Resources.Text_Undervolting_Max_Freq, subkey.GetValue("MF").ToString(), false, true));
                    data.Add(GetTestResultData(Resources.Text_Undervolting_Avg_Voltage, subkey.GetValue("AV").ToString(), false, true));
                    isSuccess = true;
                }

                subkey.Close();
            }

            return isSuccess;
        }

        /// <summary>
        /// Save Test and enhance data to registry.
        /// </summary>
        /// <param name="enhanceResultCollection">Enhance data.</param>
        /// <param name="testResultCollection">Test data.</param>
        private void SaveDataToRegistry(ObservableCollection<PopupData> enhanceResultCollection, ObservableCollection<PopupData> testResultCollection)
        {
            // Writes to the same current-user key that both read methods use, creating it if
            // needed. Values are written as strings exactly as displayed, including plus signs.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\IXVEVO\\VALVARA Ally\\UnderVolting", true))
            using (RegistryKey subkey = key.CreateSubKey(REG_KEY_TEST_DATA, true))
            {
                // The stored time is the fixed-layout stamp from MenuData, not the displayed text,
                // so ReadEnhanceDataFromRegistry can parse it back.
                subkey.SetValue("T", enhanceResultCollection[(int)PopupPresetEnum.RunTimeData].PopupValue.MenuData, RegistryValueKind.String);

                subkey.SetValue("O", enhanceResultCollection[(int)PopupPresetEnum.CoreVoltageOffsetData].PopupValue.MenuName, RegistryValueKind.String);

                // Estimate differences and default-run figures exist only in the MSR layout, so
                // only that view writes them.
                if (_model.GetOCUVGUIView() == OCUVGUIView.MSR)
                {
                    // MSR
                    subkey.SetValue("ET", enhanceResultCollection[(int)PopupPresetEnum.TempOffset].PopupValue.MenuName, RegistryValueKind.String);
                    subkey.SetValue("EF", enhanceResultCollection[(int)PopupPresetEnum.FreqOffset].PopupValue.MenuName, RegistryValueKind.String);

                    // default
                    subkey.SetValue("DEFT", enhanceResultCollection[(int)PopupPresetEnum.TempOffset].PopupValue.MenuData, RegistryValueKind.String);
                    subkey.SetValue("DEFF", enhanceResultCollection[(int)PopupPresetEnum.FreqOffset].PopupValue.MenuData, RegistryValueKind.String);
                }

                // Test Data
                subkey.SetValue("AT", testResultCollection[(int)TestValueEnum.AvgTemp].PopupValue.MenuName, RegistryValueKind.String);
                subkey.SetValue("MF", testResultCollection[(int)TestValueEnum.MaxFreq].PopupValue.MenuName, RegistryValueKind.String);
                subkey.SetValue("AV", testResultCollection[(int)TestValueEnum.AvgVoltage].PopupValue.MenuName, RegistryValueKind.String);

                subkey.Close();
            }
        }

        /// <summary>
        /// Get avg and other data directly from test data.
        /// </summary>
        /// <param name="resultDataSet">result dataset.</param>
        /// <returns>bool , true successful, false fail.</returns>
        private bool GetAvgDataFromTestConfigDataBIOS(ResultDataSet resultDataSet)
        {
            // Averages every sample gathered during the three BIOS runs, with no windowing.
            // Voltages 1.10 and 1.20 give 1.15; temperatures 70 and 73 average 71.5, which
            // Math.Round rounds to the even 72. The frequency is the highest sample seen. With an
            // empty list the decimal division throws DivideByZeroException.
            this.LogInfo($"Get Data Count [{_testConfigData.Count}]");

            decimal totalV = 0;
            decimal totalT = 0;

            foreach (TestConfigStruct item in _testConfigData)
            {
                totalV += item.VoltageValue;
                totalT += item.TempratureValue;
            }

            resultDataSet.AvgVoltage = (double)(totalV / _testConfigData.Count);
            resultDataSet.AvgTemperature = Math.Round((double)(totalT / _testConfigData.Count));
            resultDataSet.MaxFrequency = (double)_testConfigData.Max(x => x.FrequencyValue);

            return true;
        }

        /// <summary>
        /// Get avg and other data from test data.
        /// </summary>
        /// <param name="resultDataSet">result dataset.</param>
        /// <returns>bool , true successful, false fail.</returns>
        private bool GetAvgDataFromTestConfigData(ResultDataSet resultDataSet)
        {
            // Samples arrive about once a second and are only collected while a stress run is
            // active, so each stage of testTime adds roughly iteration (60) samples to
            // _testConfigData. Each stage is measured over a window of stabilizationTime samples
            // that starts skipTime samples into that stage. The windows start at sample 35 (one
            // core, default), 95 (one core, custom), 155 (all cores, default) and 215 (all cores,
            // custom), so the last window needs 230 samples.
            int stabilizationTime = 15;
            int skipTime = 35;
            int iteration = 60;

            // Returns false when the list is missing or shorter than the last window needs, and
            // the caller then shows and saves nothing.
            if (_testConfigData == null)
            {
                this.LogInfo(" GetAvgDataFromTestConfigData _testConfigData Null");
                return false;
            }
            else if (_testConfigData.Count < skipTime + (iteration * 3) + stabilizationTime)
            {
                this.LogInfo($" GetAvgDataFromTestConfigData Count Error [{_testConfigData.Count}]");
                return false;
            }

            double defT = 0;
            double cusT = 0;

            // Window 1 (one core, offset 0): sums the temperatures for the default baseline.
            foreach (TestConfigStruct item in _testConfigData.GetRange(skipTime, stabilizationTime))
            {
                defT += (double)item.TempratureValue;
            }

            // Window 2 (one core, offset applied) gives the average voltage and temperature. A
            // default-window average of 78.4 and a value of 74.6 here give AvgTemperature 75 and
            // EnhTemperature Math.Round(75 - 78.4) = -3. DefTemperature keeps 78.4 unrounded.
            skipTime += iteration;
            foreach (TestConfigStruct item in _testConfigData.GetRange(skipTime, stabilizationTime))
            {
                resultDataSet.AvgVoltage += (double)item.VoltageValue;
                cusT += (double)item.TempratureValue;
            }
            resultDataSet.AvgVoltage = resultDataSet.AvgVoltage / stabilizationTime;
            resultDataSet.AvgTemperature = Math.Round(cusT / stabilizationTime);
            resultDataSet.DefTemperature = defT / stabilizationTime;
            resultDataSet.EnhTemperature = Math.Round(resultDataSet.AvgTemperature - resultDataSet.DefTemperature);

            // The two sums are reused for frequency in the all-core windows.
            defT = 0;
            cusT = 0;
            // Window 3 (all cores, offset 0) gives the default frequency sum and the peak
            // frequency. The peak is taken from this window only and starts from 0.
            skipTime += iteration;
            foreach (TestConfigStruct item in _testConfigData.GetRange(skipTime, stabilizationTime))
            {
                if (resultDataSet.MaxFrequency < (double)item.FrequencyValue)
                {
                    resultDataSet.MaxFrequency = (double)item.FrequencyValue;
                }

                defT += (double)item.FrequencyValue;
            }

            // Window 4 (all cores, offset applied) gives the frequency sum for the offset run.
            skipTime += iteration;
            foreach (TestConfigStruct item in _testConfigData.GetRange(skipTime, stabilizationTime))
            {
                cusT += (double)item.FrequencyValue;
            }

            // EnhFrequency is the offset-run average minus the default average. 4.25 against 4.10
            // gives 0.15, and a positive value means a higher frequency with the offset.
            resultDataSet.DefFrequency = defT / stabilizationTime;
            resultDataSet.EnhFrequency = (cusT / stabilizationTime) - resultDataSet.DefFrequency;

            return true;
        }

        /// <summary>
        /// MonitorWork Do work for background worker thread and send data to event.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">Do Work Event.</param>
        private void MonitorWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The view is read once when the worker starts, so every sample of this worker uses
            // the same path.
            BackgroundWorker worker = sender as BackgroundWorker;

            OCUVGUIView ocuvView = _model.GetOCUVGUIView();

            // Loops until cancellation is requested. The check follows each one-second pause, so
            // stopping can take up to a second.
            while (true)
            {
                // 1 second.
                Thread.Sleep(1000);

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                // Each tick starts a task and does not wait for it, so the loop keeps its
                // one-second pace even when sensor reads are slow. With an async lambda,
                // StartNew's task completes at the first await, and tasks from consecutive ticks
                // may finish out of order.
                Task.Factory.StartNew(async () =>
                {
                    decimal value = Number.ZeroValue;
                    TestConfigStruct testConfigData = new TestConfigStruct();

                    // The new sample starts as a copy of the previous one. A failed sensor read,
                    // which returns MinusOne, then repeats the last good value instead of plotting
                    // 0. The lists are only touched under the history lock, because the tasks can
                    // overlap.
                    lock (_historyLock)
                    {
                        if (HistoryCollection.Count > 0)
                        {
                            testConfigData.VoltageValue = HistoryCollection.Last().VoltageValue;
                            testConfigData.FrequencyValue = HistoryCollection.Last().FrequencyValue;
                            testConfigData.TempratureValue = HistoryCollection.Last().TempratureValue;
                        }
                    }

                    // MSR path: three XTU reads in sequence, and each failed read keeps the copied
                    // previous value.
                    if (ocuvView == OCUVGUIView.MSR)
                    {
                        value = await GetXTUMonitorValue(CPUCoreVoltage, (int)RtIdxEnum.CpuVoltage);
                        if (value != Number.MinusOne)
                        {
                            testConfigData.VoltageValue = value;
                        }

                        value = await GetXTUMonitorValue(CPUFrequency, (int)RtIdxEnum.CpuSpeed);
                        if (value != Number.MinusOne)
                        {
                            testConfigData.FrequencyValue = value;
                        }

                        value = await GetXTUMonitorValue(CPUTemperature, (int)RtIdxEnum.CpuTemp);

                        if (value != Number.MinusOne)
                        {
                            testConfigData.TempratureValue = value;
                        }
                    }
                    else
                    {
                        // The BIOS path replaces the whole sample, so a failed BIOS read gives 0
                        // for that field rather than the previous value.
                        testConfigData = await GetBIOSMonitorValueToView((uint)ResolutionID.MontioringID);
                    }

                    lock (_historyLock)
                    {
                        // Keeps the chart at maxHistory samples by dropping the oldest one before
                        // adding.
                        if (HistoryCollection.Count == maxHistory)
                        {
                            HistoryCollection.RemoveAt(0);
                        }

                        HistoryCollection.Add(testConfigData);

                        // Samples reach the averaging list only while a stress run is active, so
                        // the gaps between runs add nothing.
                        if (testConfig.isItrunning())
                        {
                            _testConfigData.Add(testConfigData);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Get BIOS model values.
        /// </summary>
        /// <param name="biosMonitorID">BIOS monitor ID.</param>
        /// <returns>return real time data value.</returns>
        private async Task<TestConfigStruct> GetBIOSMonitorValueToView(uint biosMonitorID)
        {
            // Reads the BIOS monitor list once per sample. Frequency and voltage come from the
            // positions given by GetBIOSSensorValueEnum, and temperature comes from a separate
            // system helper.
            List<decimal> biosSensorValues = await _model.IntelOCGetValue(biosMonitorID);

            TestConfigStruct sensorInfo = new TestConfigStruct()
            {
                TempratureValue = Number.ZeroValue,
                FrequencyValue = Number.ZeroValue,
                VoltageValue = Number.ZeroValue,
            };

            // Temperature arrives as text; if it does not parse, the sample keeps 0.
            if (decimal.TryParse(await SystemPerformanceHelper.GetTemperature(ValvaraHsaConsts.SystemType.CPU), out decimal value))
            {
                sensorInfo.TempratureValue = value;
            }

            // A MinusOne entry marks a failed read and leaves 0. Raw entries are scaled, so 4500
            // divided by 1000 gives 4.5 and 110000 divided by 100000 gives 1.1.
            if (Number.MinusOne != biosSensorValues[(int)GetBIOSSensorValueEnum.Resolution])
            {
                sensorInfo.FrequencyValue = biosSensorValues[(int)GetBIOSSensorValueEnum.Resolution] / 1000m;
            }

            if (Number.MinusOne != biosSensorValues[(int)GetBIOSSensorValueEnum.Voltage])
            {
                sensorInfo.VoltageValue = biosSensorValues[(int)GetBIOSSensorValueEnum.Voltage] / 100000m;
            }

            // Set view data
            RealTimeCollection[(int)RtIdxEnum.CpuTemp].ValueString.MenuName = sensorInfo.TempratureValue.ToString();
            // Unlike the XTU path, these readouts are updated even while _isMouseOverLine is set.
            RealTimeCollection[(int)RtIdxEnum.CpuSpeed].ValueString.MenuName = sensorInfo.FrequencyValue.ToString("0.00");
            RealTimeCollection[(int)RtIdxEnum.CpuVoltage].ValueString.MenuName = sensorInfo.VoltageValue.ToString("0.00");

            return sensorInfo;
        }

        /// <summary>
        /// Get XTU monitor values.
        /// </summary>
        /// <param name="xtuMonitorID">XTU monitor ID.</param>
        /// <param name="realTimeIdx">Real time.</param>
        /// <returns>Get monitor values.</returns>
        private async Task<decimal> GetXTUMonitorValue(uint xtuMonitorID, int realTimeIdx)
        {
            // Returns MinusOne for every rejection: monitor unavailable, no values, a negative
            // value, or a non-temperature value above 10. Callers treat MinusOne as "keep the
            // previous value".
            if (!await _model.IntelOCIsMonitorAvailable(xtuMonitorID))
            {
                return Number.MinusOne;
            }

            var xtuSensorValues = await _model.IntelOCGetValue(xtuMonitorID);
            if (xtuSensorValues == null || xtuSensorValues.Count == 0)
            {
                return Number.MinusOne;
            }

            decimal value = xtuSensorValues.First();
            if (value < Number.ZeroValue)
            {
                return Number.MinusOne;
            }

            // check value boundary
            if (realTimeIdx != (int)RtIdxEnum.CpuTemp && value / Number.TenValue > Number.OneValue) //// Not temperature data and divide by 10.
            {
                // A frequency of 4.8 passes because 4.8 / 10 is below 1, while 48 gives 4.8 and is
                // rejected. Temperature has no upper bound here.
                return Number.MinusOne;
            }

            // While _isMouseOverLine is set, the value is still returned and recorded, but the
            // readout text is left unchanged.
            if (_isMouseOverLine)
            {
                return value;
            }

            // Temperature is shown as reported; frequency and voltage are shown with two decimals.
            if (realTimeIdx == (int)RtIdxEnum.CpuTemp)
            {
                RealTimeCollection[realTimeIdx].ValueString.MenuName = value.ToString();
            }
            else
            {
                RealTimeCollection[realTimeIdx].ValueString.MenuName = value.ToString("0.00");
            }

            return value;
        }

        /// <summary>
        /// Get real time data.
        /// </summary>
        /// <returns>Set view data collection.</returns>
        private ObservableCollection<RealTimeStruct> GetRealTimeCollection()
        {
            // The order here fixes the RtIdxEnum positions used elsewhere: temperature, speed,
            // voltage. The numbers are initial texts shown until the first sample replaces them.
            return new ObservableCollection<RealTimeStruct> { GetRealTimeStruct("#bf80ff", "#a044ff", Resources.Text_Undervolting_CPU_Temp, "32", "˚C"),
            GetRealTimeStruct("#0fd3fa", "#0f84fa", Resources.Text_Undervolting_CPU_Speed, "4.50", "GHz"),
            GetRealTimeStruct("#fcb316", "#ee212e", Resources.Text_Undervolting_CPU_Voltage, "1.00", "v") };
        }

        /// <summary>
        /// Get real time data struct.
        /// </summary>
        /// <param name="hexStartColor">hex color start.</param>
        /// <param name="hexEndColor">hex color end.</param>
        /// <param name="valueInfo">value info.</param>
        /// <param name="valueString">value string.</param>
        /// <param name="valueUnit">value unit.</param>
        /// <returns>Real time struct.</returns>
        private RealTimeStruct GetRealTimeStruct(string hexStartColor, string hexEndColor, string valueInfo, string valueString, string valueUnit)
        {
            // The labels use application-wide styles, and the color swatch gets a gradient that
            // the base class builds from the two hex colors.
            return new RealTimeStruct
            {
                ColorLabel = new ColorPickerMenuItem() { MenuStyle = Application.Current.Resources["ColorLabelStyle"] as Style, MenuColor = base.GetGradientBrushByHex(hexStartColor, hexEndColor, 0.75) },
                ValueInfo = new MenuItem() { MenuStyle = Application.Current.Resources["RTStringStyle"] as Style, MenuName = valueInfo },
                ValueUnit = new MenuItem() { MenuStyle = Application.Current.Resources["RTValueStyle"] as Style, MenuName = valueUnit },
                ValueString = new MenuItem() { MenuStyle = Application.Current.Resources["RTValueStyle"] as Style, MenuName = valueString },
            };
        }

        #region PublicMethod

        /// <summary>
        /// Start to run test.
        /// </summary>
        public void StartRunTest()
        {
            // Reports the previous saved result before this test replaces it.
            SendGAData();

            ProgressText.MenuEnabled = true;
            ProgressValue.MenuName = "0";

            // The offset is scaled by 1000, so -0.050 becomes -50.
            customVoltage = (decimal)_model.GetCurrentProfile().CoreVoltage * 1000;

            // not insert OC or UV Data.
            if (Number.ZeroValue == customVoltage)
            {
                // A zero offset leaves nothing to compare against the default runs, so the test is
                // not started.
                ProgressText.MenuEnabled = false;
                return;
            }

            // Stage, sample list and progress are reset before the first run, so old samples
            // cannot fall into the averaging windows.
            SetFlagsToDefault();
            // Switches the fan mode to the enum's default value for the test;
            // SetPerformanceModeBack restores the stored mode afterwards.
            _valvaraHsaClient.SetFanModeAsync(default(PerformanceMode), true);

            if (_model.GetOCUVGUIView() == OCUVGUIView.MSR)
            {
                // The first run is the one-core default run, so the MSR view clears the offset
                // before starting it. The callback applies the offset for later runs.
                SetInfoVoltageToHW(Number.ZeroValue);
            }

            // start test
            testConfig.CPUBurningStart(Number.OneValue, testTime);
        }

        private void SendGAData()
        {
            // All metrics start at 0 and stay 0 when no saved result exists, yet all eight events
            // are still sent.
            long enhanceVoltageOffset = Number.ZeroValue, testAvgTemp = Number.ZeroValue, testMaxFreq = Number.ZeroValue, testMaxVoltage = Number.ZeroValue;
            long tempOffset = Number.ZeroValue, freqOffset = Number.ZeroValue, tempPercent = Number.ZeroValue, freqPercent = Number.ZeroValue;

            // The offset row reads N/A only when no saved result was loaded; a result computed in
            // this session replaces it.
            if (!EnhanceResultCollection[(int)PopupPresetEnum.CoreVoltageOffsetData].PopupValue.MenuName.Equals(NAString))
            {
                // Values are scaled to integers before sending: an offset of -0.050 becomes 50, a
                // frequency of 4.25 becomes 4250, and a percentage label of -5.0 becomes -50. The
                // casts to long truncate toward zero.
                enhanceVoltageOffset = (long)(Math.Abs(_model.GetStringToDouble(EnhanceResultCollection[(int)PopupPresetEnum.CoreVoltageOffsetData].PopupValue.MenuName)) * 1000);

                // Estimate rows exist only in the MSR layout, so the BIOS view sends 0 for the
                // four improvement values.
                if (_model.GetOCUVGUIView() == OCUVGUIView.MSR)
                {
                    tempOffset = (long)_model.GetStringToDouble(EnhanceResultCollection[(int)PopupPresetEnum.TempOffset].PopupValue.MenuName);
                    freqOffset = (long)(_model.GetStringToDouble(EnhanceResultCollection[(int)PopupPresetEnum.FreqOffset].PopupValue.MenuName) * 1000);
                    tempPercent = (long)(_model.GetStringToDouble(EnhanceResultCollection[(int)PopupPresetEnum.TempOffset].EnhanceBar.EnhanceValue) * 10);
                    freqPercent = (long)(_model.GetStringToDouble(EnhanceResultCollection[(int)PopupPresetEnum.FreqOffset].EnhanceBar.EnhanceValue) * 10);
                }

                testAvgTemp = (long)_model.GetStringToDouble(TestResultCollection[(int)TestValueEnum.AvgTemp].PopupValue.MenuName);
                testMaxFreq = (long)(_model.GetStringToDouble(TestResultCollection[(int)TestValueEnum.MaxFreq].PopupValue.MenuName) * 1000);
                testMaxVoltage = (long)(Math.Abs(_model.GetStringToDouble(TestResultCollection[(int)TestValueEnum.AvgVoltage].PopupValue.MenuName)) * 1000);
            }

            // One new GUID ties together the eight events of this test start.
            var uuid = Guid.NewGuid().ToString();
            _model.HPA_SetNewGAUIEvent(uuid, "Undervolting", "RunTest_CoreVoltageOffset", "Millivolts", enhanceVoltageOffset);
            _model.HPA_SetNewGAUIEvent(uuid, "Undervolting", "RunTest_AvgCpuTemp", "Celsius", testAvgTemp);
            _model.HPA_SetNewGAUIEvent(uuid, "Undervolting", "RunTest_MaxCpuFreq", "MHz", testMaxFreq);
            _model.HPA_SetNewGAUIEvent(uuid, "Undervolting", "RunTest_AvgCoreVoltage", "Millivolts", testMaxVoltage);

            SendPositiveNegativeGA(uuid, "RunTest_AvgCpuTempImprov", tempOffset);
            SendPositiveNegativeGA(uuid, "RunTest_MaxCpuFreqImprov", freqOffset);
            SendPositiveNegativeGA(uuid, "RunTest_AvgCpuTempImprovPercent", tempPercent);
            SendPositiveNegativeGA(uuid, "RunTest_MaxCpuFreqImprovPercent", freqPercent);
        }

        private void SendPositiveNegativeGA(string id, string eventString, long value)
        {
            // The sign becomes the label and the magnitude becomes the value, with zero counted as
            // positive. -50 is sent as "negative" with value 50.
            string strVal = "positive";
            if (value < Number.ZeroValue)
            {
                strVal = "negative";
            }

            _model.HPA_SetNewGAUIEvent(id, "Undervolting", eventString, strVal, Math.Abs(value));
        }

        /// <summary>
        /// StopRunTest.
        /// </summary>
        public void StopRunTest()
        {
            // Progress is hidden even when no run is active. The rest happens only if a stress run
            // is running at this moment.
            ProgressText.MenuEnabled = false;
            if (testConfig.isItrunning())
            {
                testConfig.CPUStressExit();

                SetFlagsToDefault();

                // Puts the user's offset back on the hardware, since a default run may have left
                // it at 0.
                if (_model.GetOCUVGUIView() == OCUVGUIView.MSR)
                {
                    // set voltage to user set
                    SetInfoVoltageToHW(customVoltage);
                }

                SetPerformanceModeBack();
            }
        }

        private void SetInfoVoltageToHW(decimal voltValue)
        {
            // Passes the scaled offset straight to the model. Callers use 0 for the default runs
            // and customVoltage for the offset runs.
            _model.SetUndervoltingToHW(voltValue);
        }

        private void SetPerformanceModeBack()
        {
            // The stored "Mode" must be a boxed int; the cast throws if the value is missing or of
            // another type.
            int performanceMode = (int)storage.GetValue("Mode");
            _valvaraHsaClient.SetFanModeAsync((PerformanceMode)performanceMode, true);
        }
        #endregion
    }
}
