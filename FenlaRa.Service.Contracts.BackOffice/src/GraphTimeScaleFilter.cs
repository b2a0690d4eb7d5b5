namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining graph time scales
    /// </summary>
    public enum GraphTimeScaleFilter
    {
        /// <summary>
        /// Daily is 0 and Monthly is 2; value 1 is left unused.
        /// </summary>
        Daily,
        Monthly = 2
    }
}
