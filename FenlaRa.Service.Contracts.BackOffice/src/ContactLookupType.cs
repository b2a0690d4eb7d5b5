namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining contact lookup types
    /// </summary>
    public enum ContactLookupType
    {
        /// <summary>
        /// Blank lines only group members; values still run from 0 in order.
        /// </summary>
        PayTo,
        BillTo,
        Carrier,

        Customer,
        CustomerToMerge,
        CustomerToKeep,

        SellTo,
        Dispatch,
        ActiveCustomers,
        Addresses,
        Both,
        BuyCompanies,
        ByTypeAndKeywordAndCustomerType,
        Company,
        CompanyOnly,
        ContractorsOnly,
        CustomerLocation,
        OnlyCompanyAndShipper,
        SameYardPaysOut,
        Seller,
        SellToOrPayTo,
        ShipFrom,
        Unknown,
        VendorAndBuyers,
    }
}
