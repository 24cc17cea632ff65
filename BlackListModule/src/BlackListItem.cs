using System;
using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace BlackListModule
{
    /// <summary>
    /// One entry of the black list, one row of its CSV file: plate number, comments, alarm level (1 to 4).
    /// </summary>
    public class BlackListItem
    {
        public string PlateNumber { get; set; } = "";
        public string Comments { get; set; } = "";
        public int Level { get; set; } = 1;

        /// <summary>
        /// Fills the item from a CSV row (fields in double quotes may hold commas and doubled quotes).
        /// A row without three fields, with an empty plate number or a level that is not a number
        /// (such as a header row) is rejected and leaves the item as it was.
        /// </summary>
        public bool ParseCsvRowString(string line)
        {
            string[] fields;
            try
            {
                using (TextFieldParser parser = new TextFieldParser(new StringReader(line)))
                {
                    parser.SetDelimiters(",");
                    parser.HasFieldsEnclosedInQuotes = true;
                    fields = parser.ReadFields();
                }
            }
            catch (MalformedLineException)
            {
                return false;
            }
            int level;
            if (fields == null || fields.Length != 3 || fields[0].Trim().Length == 0 || !int.TryParse(fields[2], out level))
            {
                return false;
            }
            PlateNumber = fields[0];
            Comments = fields[1];
            Level = level;
            return true;
        }

        /// <summary>
        /// The row that ParseCsvRowString reads back.
        /// </summary>
        public string ToCsvRowString()
        {
            return Quote(PlateNumber) + "," + Quote(Comments) + "," + Level;
        }

        static string Quote(string field)
        {
            return "\"" + (field ?? "").Replace("\"", "\"\"") + "\"";
        }
    }
}
