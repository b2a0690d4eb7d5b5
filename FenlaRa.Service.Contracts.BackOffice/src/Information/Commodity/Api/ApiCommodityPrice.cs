namespace FenlaRa.Service.Contracts.BackOffice.Information.Commodity.Api
{
    using System;
    using System.Collections.Generic;
    using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.Api;

    /// <summary>
    /// Api commodity price entity.
    /// </summary>
    public class ApiCommodityPrice
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiCommodityPrice"/> class.
        /// </summary>
        public ApiCommodityPrice()
        {
            // Price starts at zero and the unit of measure starts unset, as Guid.Empty with an
            // empty code.
            this.Price = decimal.Zero;
            this.UnitOfMeasureId = Guid.Empty;
            this.UnitOfMeasureCode = string.Empty;
            this.ListName = string.Empty;
            // TaxCollection starts empty, so a price with no taxes sends an empty list rather than
            // null.
            this.TaxCollection = new List<ApiTax>();
        }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>
        /// The price.
        /// </value>
        public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets the unit of measure id.
        /// </summary>
        /// <value>
        /// The unit of measure id.
        /// </value>
        public Guid UnitOfMeasureId { get; set; }

        /// <summary>
        /// Gets or sets the unit of measure code.
        /// </summary>
        /// <value>
        /// The unit of measure code.
        /// </value>
        public string UnitOfMeasureCode { get; set; }

        /// <summary>
        /// Gets or sets the name of the list.
        /// List Name.
        /// </summary>
        /// <value>The name of the list.</value>
        public string ListName { get; set; }

        /// <summary>
        /// Gets or sets the tax collection.
        /// </summary>
        public List<ApiTax> TaxCollection { get; set; }
    }
}
