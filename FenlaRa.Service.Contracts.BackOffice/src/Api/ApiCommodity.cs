/*
 * Holds one commodity's data for the API as a plain property bag with no behaviour. The
 * constructor gives every string an initial value and every Guid Guid.Empty, so a new instance
 * holds no null strings. Prices and Shrink start at zero, TextSize at 12, and both flags it sets
 * start false.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice.Api
{
    public class ApiCommodity
    {
        public ApiCommodity()
        {
            this.Id = Guid.Empty;
            this.Code = string.Empty;
            this.Name = string.Empty;
            this.PrintDescription = string.Empty;
            this.ScalePrice = 0.0M;
            this.UnitOfMeasure = string.Empty;
            this.MaxPrice = 0.0M;
            this.MaxUnit = string.Empty;
            this.Type = string.Empty;
            this.Group = string.Empty;
            this.Shrink = 0.0M;
            this.IsDisabled = false;
            // The colours are hex strings in #RRGGBB form, and a new commodity starts with white
            // text on a black background.
            this.ForegroundColor = "#FFFFFF";
            this.BackgroundColor = "#000000";
            this.TextSize = 12;
            this.IsParentItem = false;
            this.ParentId = Guid.Empty;
            this.YardId = Guid.Empty;
            this.MenuText = string.Empty;
            this.YardName = string.Empty;
        }

        public Guid Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public string PrintDescription { get; set; }

        public Guid YardId { get; set; }

        public string YardName { get; set; }

        public decimal ScalePrice { get; set; }

        public string UnitOfMeasure { get; set; }

        public decimal MaxPrice { get; set; }

        public string MaxUnit { get; set; }

        public string Type { get; set; }

        public string Group { get; set; }

        public decimal Shrink { get; set; }

        public bool IsDisabled { get; set; }

        public string ForegroundColor { get; set; }

        public string BackgroundColor { get; set; }

        public int TextSize { get; set; }

        public bool IsParentItem { get; set; }

        public Guid ParentId { get; set; }

        public string MenuText { get; set; }

        /// <summary>
        /// IsTaxable is the only property the constructor leaves alone, so it starts at the bool
        /// default of false.
        /// </summary>
        public bool IsTaxable { get; set; }
    }
}
