/*
 * Lists the fields a customer search can match on, numbered from 0 in declared order, so All is
 * the default and SmartSearch is 15.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining the contract/customer searching options
    /// </summary> 
    public enum CustomerSearchFilter
    {
        All,
        Barcode,
        Company,
        First_Name,
        Last_Name,
        Customer_Nbr,
        License_Plate,
        Sell_To,
        Dispatch,
        Account_Type,
        Pay_To_Only,
        ByNameOrBusinessName,
        CustomerYard,
        DisplayName,
        PhoneNumber,
        SmartSearch
    }
}
