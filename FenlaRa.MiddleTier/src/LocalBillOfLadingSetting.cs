/*
 * Ties one bill-of-lading entry of a Setting to a list value, with an optional print report, a
 * printer, copy and line counts, and the PdfToJpegger flag.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class LocalBillOfLadingSetting
    {
        public System.Guid Id { get; set; }
        public System.Guid SettingsId { get; set; }
        public System.Guid NameUdlvId { get; set; }
        /// <summary>
        /// PrintReportId is nullable, so an entry may have no report.
        /// </summary>
        public Nullable<System.Guid> PrintReportId { get; set; }
        public string Description { get; set; }
        public string Printer { get; set; }
        public int PrintCopies { get; set; }
        public int PrintLines { get; set; }
        public bool PdfToJpegger { get; set; }
    
        public virtual Report Report { get; set; }
        public virtual Setting Setting { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
    }
}
