/*
 * A tile form of the generation log that turns the creation, start and end dates into display text
 * using one fixed pattern.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting.Model {
    public class GovernmentReportGenerationLogTile : GovernmentReportGenerationLogModel {
        /// <summary>
        /// "hh" is a 12-hour clock and "tt" adds the AM/PM designator, so 14:05 shows as 02:05 PM.
        /// The "/" and the designator come from the current culture.
        /// </summary>
        private const string dateTimeFormat = "MM/dd/yyyy hh:mm tt";

        public string Text1 {
            get { return DateCreated.ToString(dateTimeFormat); }
        }

        public string Text2 {
            get { return StartDate.ToString(dateTimeFormat); }
        }

        public string Text3 {
            get { return EndDate.ToString(dateTimeFormat); }
        }
    }
}
