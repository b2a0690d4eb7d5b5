/*
 * Holds print settings for one report under one local computer setting: the printer name, the
 * number of copies and whether to print, plus the parameter links that carry boolean values for
 * this setting.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public partial class FormSetting
    {
        public FormSetting()
        {
            // The set starts empty, so links can be added at once.
            this.FormSettingsParameterXLinks = new HashSet<FormSettingsParameterXLink>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid LocalComputerSettingsId { get; set; }
        public System.Guid ReportId { get; set; }
        public string Printer { get; set; }
        public int Copies { get; set; }
        public bool IsPrint { get; set; }
    
        public virtual Setting Setting { get; set; }
        public virtual Report Report { get; set; }
        public virtual ICollection<FormSettingsParameterXLink> FormSettingsParameterXLinks { get; set; }
    }
}
