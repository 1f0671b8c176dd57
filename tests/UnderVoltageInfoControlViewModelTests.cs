/*
 * Tests the view model's private averaging of test-run samples through reflection. NewViewModel
 * skips construction and fills the sample list, Call invokes a private method by name, and the
 * nested ResultDataSet is made with Activator and read back through its properties.
 */
namespace IXVEVO.Valvara.AutoOverclockingModule.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.Serialization;
    using IXVEVO.Valvara.AutoOverclockingModule.ViewModels;
    using IXVEVO.Valvara.Core.UI.Common.Models;
    using Xunit;

    public class UnderVoltageInfoControlViewModelTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Skips the constructor, which needs a running WPF application, and gives the view model
        /// the samples of a test run.
        /// </summary>
        private static UnderVoltageInfoControlViewModel NewViewModel(List<TestConfigStruct> samples)
        {
            var viewModel = (UnderVoltageInfoControlViewModel)FormatterServices.GetUninitializedObject(typeof(UnderVoltageInfoControlViewModel));
            typeof(UnderVoltageInfoControlViewModel).GetField("_testConfigData", Private).SetValue(viewModel, samples);
            return viewModel;
        }

        private static object Call(UnderVoltageInfoControlViewModel viewModel, string method, params object[] arguments)
        {
            return typeof(UnderVoltageInfoControlViewModel).GetMethod(method, Private).Invoke(viewModel, arguments);
        }

        [Fact]
        public void TestResult_ComesFromTheFourStageWindowsOnceTheLastIsFull()
        {
            // Four stages of 60 samples: one core at 60 °C then 56 °C, then all cores at 4.00 GHz
            // then 4.25 GHz.
            var samples = new List<TestConfigStruct>();
            // Samples 0 to 59 are at 60 °C and 60 to 239 at 56 °C. Frequency is 4.00 up to sample
            // 179 and 4.25 from 180 on.
            for (int i = 0; i < 240; i++)
                samples.Add(new TestConfigStruct { TempratureValue = i < 60 ? 60 : 56, FrequencyValue = i < 180 ? 4.00m : 4.25m, VoltageValue = 1.1m });
            var resultType = typeof(UnderVoltageInfoControlViewModel).GetNestedType("ResultDataSet", BindingFlags.NonPublic);

            // 229 samples is fewer than the 240 of four full windows, so the method returns false.
            var tooFew = NewViewModel(samples.GetRange(0, 229));
            Assert.False((bool)Call(tooFew, "GetAvgDataFromTestConfigData", Activator.CreateInstance(resultType)));

            var result = Activator.CreateInstance(resultType);
            Assert.True((bool)Call(NewViewModel(samples), "GetAvgDataFromTestConfigData", result));
            // Traced: temperature gain is 56 − 60 = −4, the third stage's frequency is 4.00, and
            // the frequency gain is 4.25 − 4.00 = 0.25.
            Assert.Equal(-4.0, (double)resultType.GetProperty("EnhTemperature").GetValue(result));
            Assert.Equal(4.0, (double)resultType.GetProperty("MaxFrequency").GetValue(result));
            // Compared to six decimal places, since the value is read as a double.
            Assert.Equal(0.25, (double)resultType.GetProperty("EnhFrequency").GetValue(result), 6);
        }
    }
}
