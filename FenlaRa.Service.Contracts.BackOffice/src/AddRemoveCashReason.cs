namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining add remove reasons
    /// </summary>
    public enum AddRemoveCashReason
    {
        //NOTICE - THE FIRST ITEM [NONE] NEEDS TO BE HERE, AND IT MUST BE THE ONLY ONE WITH A VALUE OF 0. This is for future customizations.
        None, //This reason MUST be first, and must be the only one that is listed as 0. Otherwise, work will be needed to support this new "None" reason when loading data.
        /// <summary>
        /// Values after None must stay nonzero; reordering them changes stored reasons.
        /// </summary>
        Replenish,
        Lunch,
        Transfer,
        Fuel,
        Delivery
    }
}
