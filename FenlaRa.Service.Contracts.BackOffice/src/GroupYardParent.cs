namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining yard or parent grouping
    /// </summary>
    public enum GroupYardParent
    {
        /// <summary>
        /// Yard is 0 and so is the default.
        /// </summary>
        Yard,
        Parent
    }
}
