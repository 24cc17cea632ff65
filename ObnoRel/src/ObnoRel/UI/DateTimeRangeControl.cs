using System;
using System.Windows.Forms;

namespace ObnoRel.UI
{
    /// <summary>
    /// Picks a date/time range: a period counted from today (weeks start on Monday), all time, or a
    /// custom range set with the two pickers. "All time" gives DateTime.MinValue and
    /// DateTime.MaxValue, which the data server takes as no date filter.
    /// </summary>
    public partial class DateTimeRangeControl : UserControl
    {
        private const int periodAllTime = 0;
        private const int periodToday = 1;
        private const int periodYesterday = 2;
        private const int periodThisWeek = 3;
        private const int periodLastWeek = 4;
        private const int periodThisMonth = 5;
        private const int periodLastMonth = 6;
        private const int periodCustom = 7;

        public DateTimeRangeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Back to today, with the pickers on today.
        /// </summary>
        public void Reset()
        {
            dtpFrom.Value = DateTime.Today;
            dtpTo.Value = DateTime.Today.AddDays(1).AddSeconds(-1);
            cmbTimePeriod.SelectedIndex = periodToday;
        }

        public DateTime DateTimeFrom
        {
            get
            {
                DateTime from, to;
                GetRange(out from, out to);
                return from;
            }
        }

        public DateTime DateTimeTo
        {
            get
            {
                DateTime from, to;
                GetRange(out from, out to);
                return to;
            }
        }

        /// <summary>
        /// A period's range ends one second before the next period starts.
        /// </summary>
        private void GetRange(out DateTime from, out DateTime to)
        {
            DateTime today = DateTime.Today;
            DateTime monday = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
            DateTime firstOfMonth = new DateTime(today.Year, today.Month, 1);
            switch (cmbTimePeriod.SelectedIndex)
            {
                case periodAllTime:
                    from = DateTime.MinValue;
                    to = DateTime.MaxValue;
                    return;
                case periodToday:
                    from = today;
                    to = today.AddDays(1);
                    break;
                case periodYesterday:
                    from = today.AddDays(-1);
                    to = today;
                    break;
                case periodThisWeek:
                    from = monday;
                    to = monday.AddDays(7);
                    break;
                case periodLastWeek:
                    from = monday.AddDays(-7);
                    to = monday;
                    break;
                case periodThisMonth:
                    from = firstOfMonth;
                    to = firstOfMonth.AddMonths(1);
                    break;
                case periodLastMonth:
                    from = firstOfMonth.AddMonths(-1);
                    to = firstOfMonth;
                    break;
                default:
                    from = dtpFrom.Value;
                    to = dtpTo.Value;
                    return;
            }
            to = to.AddSeconds(-1);
        }

        private void cmbTimePeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            dtpFrom.Enabled = dtpTo.Enabled = cmbTimePeriod.SelectedIndex == periodCustom;
        }
    }
}
