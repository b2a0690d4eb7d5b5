namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining scale weight
    /// </summary>
    public enum DefaultScaleWeight
    {
        /// <summary>
        /// LB is 0 and so is the default.
        /// </summary>
        LB, 
        KG
    }
}
