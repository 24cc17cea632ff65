/*
 * Tests that an access entry's advanced rule limits both entrance and exit by a time-of-day window
 * or by weekly day flags. Each test builds an entry, sets its rule, and checks both directions
 * through one shared helper.
 */
using System;
using LPPASSLib;
using Xunit;

namespace Tests.LPPASSLib
{
    public class LPAccessEntryTests
    {
        // An entry allowing entrance and exit within the time window from..to (times of day).
        private static LPAccessEntry WindowEntry(DateTime from, DateTime to)
        {
            LPAccessEntry entry = new LPAccessEntry();
            entry.Rule = new LPAccessEntryRule { AllowEntrance = true, AllowExit = true, AdvancedRuleEnabled = true, UseTimeDiapason = true, TimeDiapasonFrom = from, TimeDiapasonTo = to };
            return entry;
        }

        /// <summary>
        /// Checks both directions together, because with both rights set a time or day rule must
        /// give the same answer for entrance and exit.
        /// </summary>
        private static void AssertBoth(bool expected, LPAccessEntry entry)
        {
            Assert.Equal(expected, entry.IsEntranceAllowed());
            Assert.Equal(expected, entry.IsExitAllowed());
        }

        [Fact]
        public void TimeWindowCountsFromItsFirstToItsLastSecondAndRunsAcrossMidnight()
        {
            DateTime now = DateTime.Now;
            // A window that starts at now lets the entry through, so the first second counts. One
            // that ends a second before now is closed, and one that starts a minute ahead is not
            // yet open.
            AssertBoth(true, WindowEntry(now, now.AddHours(1)));
            AssertBoth(false, WindowEntry(now.AddHours(-1), now.AddSeconds(-1)));
            AssertBoth(false, WindowEntry(now.AddMinutes(1), now.AddHours(1)));
            // From after to: the window runs over midnight, e.g. 22:00 to 06:00.
            AssertBoth(true, WindowEntry(now.AddMinutes(-1), now.AddMinutes(-2)));
            // From one minute ahead to one minute ago also runs over midnight, but it leaves out
            // the two minutes around now, so both directions are refused.
            AssertBoth(false, WindowEntry(now.AddMinutes(1), now.AddMinutes(-1)));
        }

        [Fact]
        public void WeeklyScheduleAllowsOnlyOnItsDaysAndEachDirectionStartsFromItsRight()
        {
            LPAccessEntry entry = new LPAccessEntry();
            entry.Rule = new LPAccessEntryRule { AllowEntrance = true, AllowExit = true, AdvancedRuleEnabled = true, UseWeekSchedule = true };
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                typeof(LPAccessEntryRule).GetProperty("ScheduleOn" + day).SetValue(entry.Rule, day != DateTime.Now.DayOfWeek);
            AssertBoth(false, entry);

            typeof(LPAccessEntryRule).GetProperty("ScheduleOn" + DateTime.Now.DayOfWeek).SetValue(entry.Rule, true);
            AssertBoth(true, entry);

            // Today is scheduled, yet exit is refused once AllowExit is off. The schedule only
            // narrows a right and never grants one.
            entry.Rule.AllowExit = false;
            Assert.True(entry.IsEntranceAllowed());
            Assert.False(entry.IsExitAllowed());
        }
    }
}
