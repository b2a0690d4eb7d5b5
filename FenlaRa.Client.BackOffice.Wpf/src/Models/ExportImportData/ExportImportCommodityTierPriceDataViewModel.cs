/*
 * Plain data holder for one tier price row of a commodity in export and import, linking it by Guid
 * to its commodity, its commodity price and its yard.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.ExportImportData
{
    #region using...

    using System;

    #endregion

    public class ExportImportCommodityTierPriceDataViewModel
    {
        #region Constructor

        public ExportImportCommodityTierPriceDataViewModel()
        {
            CommodityPriceId = Guid.Empty;
            CommodityId = Guid.Empty;
            CommodityCode = string.Empty;
            TicketDescription = string.Empty;
            
            // MinWeight is a whole number while Price and Plus are decimals; all three start at
            // zero.
            MinWeight = 0;
            Price = 0;
            Plus = 0;

            YardId = Guid.Empty;
        }

        #endregion

        #region Public properties

        public string CommodityCode { get; set; }
        public Guid CommodityId { get; set; }
        public Guid CommodityPriceId { get; set; }
        public int MinWeight { get; set; }
        public decimal Plus { get; set; }
        public decimal Price { get; set; }
        public string TicketDescription { get; set; }
        public Guid YardId { get; set; }
        #endregion
    }
}
