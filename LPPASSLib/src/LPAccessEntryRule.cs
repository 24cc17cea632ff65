/*
 * A plain set of flags and two times that describes when entry and exit are allowed. Its public
 * read/write properties are what XmlSerializer reads and writes, so they define the XML stored in
 * an access record's Config. A new instance has every flag false and both times at
 * DateTime.MinValue.
 */
using System;
using System.Xml.Serialization;
namespace LPPASSLib
{
    public class LPAccessEntryRule
    {
        /// <summary>
        /// AllowExit and AllowEntrance are the base answers. The remaining flags only narrow them,
        /// and only while AdvancedRuleEnabled is true.
        /// </summary>
        bool mAllowExit;
        bool mAllowEntrance;
        bool mAdvancedRuleEnabled;
        bool mUseTimeDiapason;
        bool mUseWeekSchedule;
        bool mScheduleOnMonday;
        bool mScheduleOnTuesday;
        bool mScheduleOnWednesday;
        bool mScheduleOnThursday;
        bool mScheduleOnFriday;
        bool mScheduleOnSaturday;
        bool mScheduleOnSunday;
        /// <summary>
        /// Only the hour, minute and second of these values are used. A From later than To
        /// describes a window that crosses midnight.
        /// </summary>
        DateTime mTimeDiapasonFrom;
        DateTime mTimeDiapasonTo;

        public bool AllowExit
        {
            get { return mAllowExit; }
            set { mAllowExit = value; }
        }

        public bool AllowEntrance
        {
            get { return mAllowEntrance; }
            set { mAllowEntrance = value; }
        }

        public bool AdvancedRuleEnabled
        {
            get { return mAdvancedRuleEnabled; }
            set { mAdvancedRuleEnabled = value; }
        }

        /// <summary>
        /// Turns the From/To window check on or off. The stored times are kept even when it is off.
        /// </summary>
        public bool UseTimeDiapason
        {
            get { return mUseTimeDiapason; }
            set { mUseTimeDiapason = value; }
        }

        /// <summary>
        /// When true, only days whose ScheduleOn flag is set allow passage.
        /// </summary>
        public bool UseWeekSchedule
        {
            get { return mUseWeekSchedule; }
            set { mUseWeekSchedule = value; }
        }

        public bool ScheduleOnMonday
        {
            get { return mScheduleOnMonday; }
            set { mScheduleOnMonday = value; }
        }

        public bool ScheduleOnTuesday
        {
            get { return mScheduleOnTuesday; }
            set { mScheduleOnTuesday = value; }
        }

        public bool ScheduleOnWednesday
        {
            get { return mScheduleOnWednesday; }
            set { mScheduleOnWednesday = value; }
        }

        public bool ScheduleOnThursday
        {
            get { return mScheduleOnThursday; }
            set { mScheduleOnThursday = value; }
        }

        public bool ScheduleOnFriday
        {
            get { return mScheduleOnFriday; }
            set { mScheduleOnFriday = value; }
        }

        public bool ScheduleOnSaturday
        {
            get { return mScheduleOnSaturday; }
            set { mScheduleOnSaturday = value; }
        }

        public bool ScheduleOnSunday
        {
            get { return mScheduleOnSunday; }
            set { mScheduleOnSunday = value; }
        }

        public DateTime TimeDiapasonFrom
        {
            get { return mTimeDiapasonFrom; }
            set { mTimeDiapasonFrom = value; }
        }

        public DateTime TimeDiapasonTo
        {
            get { return mTimeDiapasonTo; }
            set { mTimeDiapasonTo = value; }
        }
    }
}
