namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining government report template types
    /// </summary>
    public enum GovernmentReportTemplateType
    {
        /// <summary>
        /// GovernmentReport is 0 and so is the default.
        /// </summary>
        GovernmentReport,
        PosiPayCheck,
        PreReports,
    }
}
