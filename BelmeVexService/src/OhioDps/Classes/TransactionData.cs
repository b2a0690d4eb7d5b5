/*
 * Body posted as JSON to the transaction validate or submit endpoint; TransactionSubmit copies its
 * TranNumber into the response it returns.
 */
using System;

namespace BelmeVexService.OhioDps.Classes
{
    public class TransactionData
    {
        /// <summary>
        /// Overwritten by TransactionSubmit from the outer request's FacilityRegNumber, so a value
        /// set here is replaced before sending.
        /// </summary>
        public string FacilityRegNumber { get; set; }

        public RecycMaterialsNotSpPurchase RecycMaterialsNotSpPurchaseInfo { get; set; }

        public RecycMaterialsSpPurchase RecycMaterialsSpPurchaseInfo { get; set; }

        public Seller SellerInfo { get; set; }

        public string TranDate { get; set; }

        public string TranNumber { get; set; }

        /// <summary>
        /// Nested objects are created empty so callers can set their fields without null checks.
        /// </summary>
        public TransactionData()
        {
            this.FacilityRegNumber = String.Empty;
            this.RecycMaterialsNotSpPurchaseInfo = new RecycMaterialsNotSpPurchase();
            this.RecycMaterialsSpPurchaseInfo = new RecycMaterialsSpPurchase();
            this.SellerInfo = new Seller();
            this.TranDate = String.Empty;
            this.TranNumber = String.Empty;
        }
    }
}
