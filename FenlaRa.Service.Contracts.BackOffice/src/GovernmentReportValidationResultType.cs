namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining government report validation results
    /// </summary>
    public enum GovernmentReportValidationResultType
    {
        /// <summary>
        /// Valid is 0 and so is the default.
        /// </summary>
        Valid,
        Invalid,
        InvalidButNotRequired,
        None,
        NotApplicable,
    }
}
