namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining customer types
    /// </summary>
    public enum CustomerTypeEnum
    {
        /// <summary>
        /// Ordinal values; append only.
        /// </summary>
        BuyFrom,
        PayTo,
        SellTo,
        FreightCarrier,
        Dispatch,
        RelatedCompany
    }
}
