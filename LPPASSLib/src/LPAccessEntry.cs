/*
 * Holds one access record from the data server together with the entry and exit rule kept as XML
 * in the record's Config text. The rule is parsed from Config when a record is passed to the
 * constructor or assigned through DBRecord, and it is written back into Config just before Save
 * sends the record. IsExitAllowed and IsEntranceAllowed check that shared rule against the local
 * clock at the moment of the call. GetAdvancedRulesAsString gives a short text summary of the same
 * rule.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using ObnoRel;

namespace LPPASSLib
{
    public class LPAccessEntry
    {
        /// <summary>
        /// A parameterless entry starts with an empty record, so Save can store it. Passing null to
        /// the other constructor leaves no record, and then Save and Delete both return 0.
        /// </summary>
        AccessRecord mAccessRecord = new AccessRecord();
        /// <summary>
        /// Set once, when this object is built, from the local clock; nothing in this class changes
        /// it later.
        /// </summary>
        DateTime mRegistrationTime = DateTime.Now;
        /// <summary>
        /// A new rule has every flag false, so both permission checks deny until a rule is loaded
        /// or assigned.
        /// </summary>
        LPAccessEntryRule mRule = new LPAccessEntryRule();

        public LPAccessEntry()
        {
        }

        /// <summary>
        /// If Config does not parse, the default rule from the field initializer stays in place,
        /// because a failed parse never assigns mRule.
        /// </summary>
        public LPAccessEntry(AccessRecord iAccessRecord)
        {
            this.mAccessRecord = iAccessRecord;
            if (mAccessRecord != null)
            {
                ParseAdvancedRulesFromXML(mAccessRecord.Config);
            }
        }

        public DateTime RegistrationTime { get { return mRegistrationTime; } }
        
        public AccessRecord DBRecord
        {
            get { return mAccessRecord; }
            
            set 
            {
                mAccessRecord = value;
                // The rule starts from the default, as in the constructor, so a record whose
                // Config is missing or does not parse does not take the previous record's rule.
                mRule = new LPAccessEntryRule();
                if ( mAccessRecord != null)
                {
                    ParseAdvancedRulesFromXML(mAccessRecord.Config);
                }
            }
        }

        public LPAccessEntryRule Rule
        {
            get { return mRule; }
            // Assigning null makes both permission checks return false.
            set { mRule = value; }
        }

        /// <summary>
        /// Returns 1 only when the server reports the delete done. It returns 0 when the client or
        /// record is null, or when the ID is not positive, as for a record that was never stored.
        /// The ID goes to the server as a one-item list.
        /// </summary>
        public int Delete(DataServerClient iDataServerClient)
        {
            int result = 0;
            if ((iDataServerClient != null) && (mAccessRecord != null) && (mAccessRecord.ID > 0))
            {
                List<long> deleteItems = new List<long>();
                deleteItems.Add(mAccessRecord.ID);
                if (iDataServerClient.DeleteAccessRecords(deleteItems) == true)
                {
                    result = 1;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns 1 only when the server reports the record stored, as Delete does.
        /// </summary>
        public int Save(DataServerClient iDataServerClient)
        {
            int result = 0;

            if ((iDataServerClient != null) && (mAccessRecord != null))
            {
                // Config is refreshed before both the create and the update path, so the stored
                // text always matches the current rule. If serialization fails, Config becomes
                // empty, and reloading that record later gives the default rule.
                mAccessRecord.Config = SerializeAdvancedRulesToXML();

                // An ID of 0 marks a record the server has not stored yet. Any other ID, negative
                // ones included, takes the update path.
                if (mAccessRecord.ID == 0)
                {
                    if (iDataServerClient.CreateAccessRecord(mAccessRecord) == true)
                    {
                        result = 1;
                    }
                }
                else if (iDataServerClient.UpdateAccessRecord(mAccessRecord) == true)
                {
                    result = 1;
                }
            }
            
            return result;
        }

        /// <summary>
        /// Any failure, such as null or malformed text or XML that is not a rule, is swallowed, and
        /// mRule keeps whatever it held before. StringReader throws on null, so a record with no
        /// Config lands in the catch.
        /// </summary>
        private void ParseAdvancedRulesFromXML(string rulesXML)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(LPAccessEntryRule));
                TextReader textReader = new StringReader(rulesXML);
                XmlReaderSettings settings = new XmlReaderSettings();
                // With DTDs prohibited and no resolver, input carrying a DTD throws inside the try
                // and is ignored like any other bad input.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                XmlReader xmlReader = XmlReader.Create(textReader, settings);
                // mRule is replaced only once deserialization has fully succeeded.
                mRule = (LPAccessEntryRule)serializer.Deserialize(xmlReader);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns an empty string if serialization throws.
        /// </summary>
        private string SerializeAdvancedRulesToXML()
        {
            string result = "";

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(LPAccessEntryRule));

                StringBuilder sb = new StringBuilder();
                TextWriter writer = new StringWriter(sb);

                serializer.Serialize(writer, mRule);
                result = sb.ToString();
            }
            catch (Exception) { }

            return result;
        }

        /// <summary>
        /// AllowExit is the starting answer. The time window and the week schedule can only turn a
        /// true into false; neither ever grants exit on its own.
        /// </summary>
        public bool IsExitAllowed()
        {
            bool result = false;

            if ( mRule != null )
            {
                result = mRule.AllowExit;

                if (mRule.AdvancedRuleEnabled == true)
                {
                    // Only the time of day is compared, to the second, and the date parts of the
                    // window are ignored. Both ends count as inside. For example, with 08:00:00 to
                    // 17:00:00, a time of 17:00:30 is outside and 17:00:00.900 is inside, because
                    // milliseconds are dropped.
                    if ( (result == true) && (mRule.UseTimeDiapason == true) )
                    {
                        result = false;

                        DateTime timeNow = DateTime.Now;

                        TimeSpan tsTimeNow = new TimeSpan(timeNow.Hour, timeNow.Minute, timeNow.Second);
                        TimeSpan tsTimeDiapasonFrom = new TimeSpan(mRule.TimeDiapasonFrom.Hour, mRule.TimeDiapasonFrom.Minute, mRule.TimeDiapasonFrom.Second);
                        TimeSpan tsTimeDiapasonTo = new TimeSpan(mRule.TimeDiapasonTo.Hour, mRule.TimeDiapasonTo.Minute, mRule.TimeDiapasonTo.Second);

                        // A window whose end is before its start runs across midnight, e.g.
                        // 22:00:00 to 06:00:00.
                        if ( (tsTimeNow.CompareTo(tsTimeDiapasonFrom) >= 0) && (tsTimeNow.CompareTo(tsTimeDiapasonTo) <= 0) ||
                             (tsTimeDiapasonFrom.CompareTo(tsTimeDiapasonTo) > 0) && ((tsTimeNow.CompareTo(tsTimeDiapasonFrom) >= 0) || (tsTimeNow.CompareTo(tsTimeDiapasonTo) <= 0)) )
                        {
                            result = true;
                        }
                    }

                    // Runs only if the result is still true after the window check, so a time
                    // outside the window is never rescued by the day flags.
                    if  (  (result == true) && (mRule.UseWeekSchedule == true) )
                    {
                        // First check if the weekly schedule need to be used
                        DayOfWeek dayToday = DateTime.Now.DayOfWeek;

                        result = false;

                        // Check schedule for the EXIT
                        if((dayToday == DayOfWeek.Sunday) && (mRule.ScheduleOnSunday == true))
                        {
                            result = true;
                        }
                        else if ((dayToday == DayOfWeek.Monday) && (mRule.ScheduleOnMonday == true))
                        {
                            result = true;
                        }
                        else if ((dayToday == DayOfWeek.Tuesday) && (mRule.ScheduleOnTuesday == true))
                        {
                            result = true;
                        }
                        else if ((dayToday == DayOfWeek.Wednesday) && (mRule.ScheduleOnWednesday == true))
                        {
                            result = true;
                        }
                        else if ((dayToday == DayOfWeek.Thursday) && (mRule.ScheduleOnThursday == true))
                        {
                            result = true;
                        }
                        else if ((dayToday == DayOfWeek.Friday) && (mRule.ScheduleOnFriday == true))
                        {
                            result = true;
                        }
                        else if ((dayToday == DayOfWeek.Saturday) && (mRule.ScheduleOnSaturday == true))
                        {
                            result = true;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the same steps as IsExitAllowed, starting from AllowEntrance instead. The two
        /// methods share one set of window and schedule flags, so a change to one method's logic
        /// has to be made in the other as well.
        /// </summary>
        public bool IsEntranceAllowed()
        {
            bool result = false;

            if (mRule != null)
            {
                result = mRule.AllowEntrance;

                if (mRule.AdvancedRuleEnabled == true)
                {
                    if ((result == true) && (mRule.UseTimeDiapason == true))
                    {
                        result = false;

                        DateTime timeNow = DateTime.Now;

                        TimeSpan tsTimeNow = new TimeSpan(timeNow.Hour, timeNow.Minute, timeNow.Second);
                        TimeSpan tsTimeDiapasonFrom = new TimeSpan(mRule.TimeDiapasonFrom.Hour, mRule.TimeDiapasonFrom.Minute, mRule.TimeDiapasonFrom.Second);
                        TimeSpan tsTimeDiapasonTo = new TimeSpan(mRule.TimeDiapasonTo.Hour, mRule.TimeDiapasonTo.Minute, mRule.TimeDiapasonTo.Second);

                        // Same inclusive, seconds-only comparison as the exit check, including
                        // windows that cross midnight.
                        if ((tsTimeNow.CompareTo(tsTimeDiapasonFrom) >= 0) && (tsTimeNow.CompareTo(tsTimeDiapasonTo) <= 0) ||
                            (tsTimeDiapasonFrom.CompareTo(tsTimeDiapasonTo) > 0) && ((tsTimeNow.CompareTo(tsTimeDiapasonFrom) >= 0) || (tsTimeNow.CompareTo(tsTimeDiapasonTo) <= 0)))
                        {
                            result = true;
                        }
                    }

                    if ((result == true) && (mRule.UseWeekSchedule == true))
                    {
                        // First check if the weekly schedule need to be used
                        DayOfWeek dayToday = DateTime.Now.DayOfWeek;

                        result = false;

                        // Check schedule for the ENTRY
                        if ((dayToday == DayOfWeek.Sunday) && (mRule.ScheduleOnSunday == true))
                        {
                            result = true;
                        }
                        else if ((dayToday == DayOfWeek.Monday) && (mRule.ScheduleOnMonday == true))
                        {
                            result = true;
                        }
                        else if ((dayToday == DayOfWeek.Tuesday) && (mRule.ScheduleOnTuesday == true))
                        {
                            result = true;
                        }
                        else if ((dayToday == DayOfWeek.Wednesday) && (mRule.ScheduleOnWednesday == true))
                        {
                            result = true;
                        }
                        else if ((dayToday == DayOfWeek.Thursday) && (mRule.ScheduleOnThursday == true))
                        {
                            result = true;
                        }
                        else if ((dayToday == DayOfWeek.Friday) && (mRule.ScheduleOnFriday == true))
                        {
                            result = true;
                        }
                        else if ((dayToday == DayOfWeek.Saturday) && (mRule.ScheduleOnSaturday == true))
                        {
                            result = true;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns an empty string when advanced rules are off. Otherwise the result is the window,
        /// or "[All Time]", then "; ", then the days or "[All week days]". For example, 08:00 to
        /// 17:00 with Monday and Wednesday set gives "[08:00:00 - 17:00:00]; [Mon,Wed]".
        /// </summary>
        public string GetAdvancedRulesAsString()
        {
            string result = "";

            if (mRule.AdvancedRuleEnabled == true)
            {
                if (mRule.UseTimeDiapason == true)
                {
                    TimeSpan tsTimeDiapasonFrom = new TimeSpan(mRule.TimeDiapasonFrom.Hour, mRule.TimeDiapasonFrom.Minute, mRule.TimeDiapasonFrom.Second);
                    TimeSpan tsTimeDiapasonTo = new TimeSpan(mRule.TimeDiapasonTo.Hour, mRule.TimeDiapasonTo.Minute, mRule.TimeDiapasonTo.Second);

                    // TimeSpan.ToString prints hh:mm:ss here, because the spans are built without
                    // days or fractions.
                    result = result + "[" + tsTimeDiapasonFrom.ToString() + " - " + tsTimeDiapasonTo.ToString() + "]";
                }
                else
                {
                    result = result + "[All Time]";
                }

                if (mRule.UseWeekSchedule == true)
                {
                    string weekDays = "";

                    // Days are listed Monday first and Sunday last, although DayOfWeek numbers
                    // Sunday first. A comma is added only before the second and later names.
                    if (mRule.ScheduleOnMonday == true)
                    {
                        if (weekDays != "") weekDays = weekDays + ",";
                        weekDays = weekDays + "Mon";
                    }

                    if (mRule.ScheduleOnTuesday == true)
                    {
                        if (weekDays != "") weekDays = weekDays + ",";
                        weekDays = weekDays + "Tue";
                    }

                    if (mRule.ScheduleOnWednesday == true)
                    {
                        if (weekDays != "") weekDays = weekDays + ",";
                        weekDays = weekDays + "Wed";
                    }

                    if (mRule.ScheduleOnThursday == true)
                    {
                        if (weekDays != "") weekDays = weekDays + ",";
                        weekDays = weekDays + "Thu";
                    }

                    if (mRule.ScheduleOnFriday == true)
                    {
                        if (weekDays != "") weekDays = weekDays + ",";
                        weekDays = weekDays + "Fri";
                    }

                    if (mRule.ScheduleOnSaturday == true)
                    {
                        if (weekDays != "") weekDays = weekDays + ",";
                        weekDays = weekDays + "Sat";
                    }

                    if (mRule.ScheduleOnSunday == true)
                    {
                        if (weekDays != "") weekDays = weekDays + ",";
                        weekDays = weekDays + "Sun";
                    }

                    // A week schedule with no days set prints "[]".
                    result = result + "; " + "[" + weekDays + "]";
                }
                else
                {
                    result = result + "; " + "[All week days]";
                }

            }

            return result;
        }
    }
}
