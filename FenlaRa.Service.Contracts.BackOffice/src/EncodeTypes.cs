namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining encode types
    /// </summary>
    public enum EncodeTypes
    {
        /// <summary>
        /// None is 0 and so is the default.
        /// </summary>
        None,
        Demo,
        Standard,
        Universal,
        Direct
    }
}
