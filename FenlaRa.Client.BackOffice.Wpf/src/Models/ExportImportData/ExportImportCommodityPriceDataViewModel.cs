/*
 * Plain data holder for one commodity price row in price export and import; the constructor gives
 * each property a starting value, and nothing in the class raises change notices.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.ExportImportData
{
    #region using...

    using System;
    using FenlaRa.Service.Contracts;

    #endregion

    public class ExportImportCommodityPriceDataViewModel 
    {
        #region Constructor

        public ExportImportCommodityPriceDataViewModel()
        {
            // The three nullable members, PriceListValueId, BeginDate and EndDate, start as null
            // so an unset price list value or date range can be told apart from an empty Guid or a
            // real date; all other members start empty, false or zero.
            PriceListValueId = null;
            CommodityId = Guid.Empty;
            CommodityCode = string.Empty;
            TicketDescription = string.Empty;
            PriceList = string.Empty;
            Price = 0;
            UnitOfMeasure = string.Empty;
            BeginDate = null;
            EndDate = null;
            MaxPrice = 0;
            MaxUnitOfMeasure = string.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
            IsPerpetual = false;
        }

        #endregion

        #region Public properties

        public DateTime? BeginDate { get; set; }
        public string CommodityCode { get; set; }
        public Guid CommodityId { get; set; }
        public DateTime? EndDate { get; set; }
        public decimal MaxPrice { get; set; }
        public string MaxUnitOfMeasure { get; set; }
        public decimal Price { get; set; }
        public string PriceList { get; set; }
        public Guid? PriceListValueId { get; set; }
        public string TicketDescription { get; set; }
        public string UnitOfMeasure { get; set; }
        public Guid YardId { get; set; }
        public string YardName { get; set; }
        public bool IsPerpetual { get; set; }
        #endregion
    }
}
