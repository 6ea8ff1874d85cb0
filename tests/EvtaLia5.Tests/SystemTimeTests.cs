/*
 * Reading Week on a SystemTime whose Month and Day are zero returns the weekday for year 24
 * (2024-01-01, a Monday, so 1). The read also sets Month and Day to 1 and raises PropertyChanged
 * with "SystemTime".
 */
using System.Collections.Generic;
using DeviceCommon;
using Xunit;

namespace EvtaLia5.Tests
{
    public class SystemTimeTests
    {
        [Fact]
        public void WeekIsComputedFromTheDateAndFixesAZeroMonthAndDay()
        {
            var time = new SystemTime { Year = 24, Month = 0, Day = 0 };
            var names = new List<string>();
            time.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            Assert.Equal(1, time.Week); // 2024-01-01 is a Monday
            Assert.Equal(1, time.Month);
            Assert.Equal(1, time.Day);
            Assert.Contains("SystemTime", names);
        }
    }
}
