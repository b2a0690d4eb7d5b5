namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining GL check types
    /// </summary>
    public enum GlChecks
    {
        /// <summary>
        /// List_Individually is 0 and so is the default.
        /// </summary>
        List_Individually, 
        Summarize
    }
}
