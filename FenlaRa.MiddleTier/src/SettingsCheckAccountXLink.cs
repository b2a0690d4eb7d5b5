/*
 * Links a Setting to a CheckAccount and carries per-link options, a check report printer name and
 * a PdfToJpegger flag, so one account can be set up differently under each Setting.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class SettingsCheckAccountXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid SettingsId { get; set; }
        public System.Guid CheckAccountId { get; set; }
        public string CheckReportPrinter { get; set; }
        public bool PdfToJpegger { get; set; }
    
        public virtual CheckAccount CheckAccount { get; set; }
        public virtual Setting Setting { get; set; }
    }
}
