/*
 * Sets a by-ref flag when an amount is positive or negative; callers reuse the flags across many
 * amounts, and zero sets neither.
 */
namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects
{

    internal static class AccountsPayableHelper
    {
        public static void BillCreditFind(decimal amount, ref bool isPossitiveFound, ref bool isNegativeFound)
        {
            if (amount > 0)
                isPossitiveFound = true;
            else if (amount < 0)
                isNegativeFound = true;
        }
    }
}
