/*
 * Plain data holder for one inventory price row in export and import, with a price and a minimum
 * price each paired with its own unit-of-measure text, plus the yard by Guid and by name.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.ExportImportData
{
    #region using...

    using System;

    #endregion

    public class ExportImportInventoryPriceDataViewModel
    {
        #region Constructor

        /// <summary>
        /// Guids start empty, amounts at zero and strings empty, so no property is null after
        /// construction.
        /// </summary>
        public ExportImportInventoryPriceDataViewModel()
        {
            InventoryId = Guid.Empty;
            InventoryCode = string.Empty;
            PrintDescription = string.Empty;
            
            Price = 0;
            PriceUnitOfMeasure = string.Empty;

            MinPrice = 0;
            MinPriceUnitOfMeasure = string.Empty;

            YardId = Guid.Empty;
            YardName = string.Empty;
        }

        #endregion
        #region Public properties

        public string InventoryCode { get; set; }
        public Guid InventoryId { get; set; }
        public decimal MinPrice { get; set; }
        public string MinPriceUnitOfMeasure { get; set; }
        public decimal Price { get; set; }
        public string PriceUnitOfMeasure { get; set; }
        public string PrintDescription { get; set; }
        public Guid YardId { get; set; }
        public string YardName { get; set; }

        #endregion
    }
}
