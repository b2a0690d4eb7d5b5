/*
 * Describes one report: its name, its definition text, its data source and member, an optional
 * form type and a last-update time. It also exposes every object that refers to it. Those include
 * certificate types, check accounts, form settings, bill-of-lading settings, twenty separate
 * computer-setting relations, parameters, tags, entity links and role links. The class holds data
 * only and runs no logic of its own.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class Report
    {
        /// <summary>
        /// Sets all twenty-eight collections to empty sets rather than null, so a new report can
        /// have related items added at once. A collection added to the class without a line here
        /// starts null and throws on first use.
        /// </summary>
        public Report()
        {
            this.CertificateTypes = new HashSet<CertificateType>();
            this.CheckAccounts = new HashSet<CheckAccount>();
            this.FormSettings = new HashSet<FormSetting>();
            this.LocalBillOfLadingSettings = new HashSet<LocalBillOfLadingSetting>();
            this.LocalComputerSettings = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings1 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings2 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings3 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings4 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings5 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings6 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings7 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings8 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings9 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings10 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings11 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings12 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings13 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings14 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings15 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings16 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings17 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings18 = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings19 = new HashSet<LocalComputerSetting>();
            this.ReportParameters = new HashSet<ReportParameter>();
            this.ReportAndReportTagUdlvXLinks = new HashSet<ReportAndReportTagUdlvXLink>();
            this.ReportToEntityXLinks = new HashSet<ReportToEntityXLink>();
            this.ReportToRoleXLinks = new HashSet<ReportToRoleXLink>();
        }
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Definition, DataSource, DataMember and TypeName are free strings with no format check in
        /// this class.
        /// </summary>
        public string Definition { get; set; }
        public bool UserCreated { get; set; }
        public string DataSource { get; set; }
        public string DataMember { get; set; }
        /// <summary>
        /// FormType may be null, unlike the other ints in this file.
        /// </summary>
        public Nullable<int> FormType { get; set; }
        /// <summary>
        /// Parameters is a single nullable Guid, separate from the ReportParameters collection
        /// below. This class does not tie the two together.
        /// </summary>
        public Nullable<System.Guid> Parameters { get; set; }
        /// <summary>
        /// LastUpdate is set only by callers. Nothing here refreshes it when other properties
        /// change.
        /// </summary>
        public System.DateTime LastUpdate { get; set; }
        public string TypeName { get; set; }
    
        public virtual ICollection<CertificateType> CertificateTypes { get; set; }
        public virtual ICollection<CheckAccount> CheckAccounts { get; set; }
        public virtual ICollection<FormSetting> FormSettings { get; set; }
        public virtual ICollection<LocalBillOfLadingSetting> LocalBillOfLadingSettings { get; set; }
        /// <summary>
        /// Twenty collections of LocalComputerSetting, from LocalComputerSettings through
        /// LocalComputerSettings19, each a separate relation from the same type. Their suffix
        /// numbers carry no meaning in this class. Adding or removing one means changing both this
        /// list and the matching constructor line, or the new collection starts null.
        /// </summary>
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings1 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings2 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings3 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings4 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings5 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings6 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings7 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings8 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings9 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings10 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings11 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings12 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings13 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings14 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings15 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings16 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings17 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings18 { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings19 { get; set; }
        public virtual ICollection<ReportParameter> ReportParameters { get; set; }
        public virtual ICollection<ReportAndReportTagUdlvXLink> ReportAndReportTagUdlvXLinks { get; set; }
        public virtual ICollection<ReportToEntityXLink> ReportToEntityXLinks { get; set; }
        public virtual ICollection<ReportToRoleXLink> ReportToRoleXLinks { get; set; }
    }
}
