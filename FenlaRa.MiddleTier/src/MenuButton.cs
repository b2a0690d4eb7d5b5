/*
 * One button on a menu grid: its target (a commodity, an inventory item, another menu, or a
 * controller and view name), its caption, font and colors, and its cell position and span. The Old
 * strings are separate columns kept alongside the Guid references.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class MenuButton
    {
        public System.Guid Id { get; set; }
        public System.Guid MenuId { get; set; }
        public Nullable<System.Guid> CommodityId { get; set; }
        public Nullable<System.Guid> InventoryId { get; set; }
        public Nullable<System.Guid> GoToMenuId { get; set; }
        public string ControllerName { get; set; }
        public string ViewName { get; set; }
        public string Caption { get; set; }
        public int FontSize { get; set; }
        public string ForegroundColor { get; set; }
        public string BackgroundColor { get; set; }
        /// <summary>
        /// Row, Column and the spans are ints with no check against the parent menu's Rows and
        /// Columns, so out-of-range values are stored as given.
        /// </summary>
        public int Row { get; set; }
        public int Column { get; set; }
        public int RowSpan { get; set; }
        public int ColumnSpan { get; set; }
        public int BehaviorType { get; set; }
        public string OldCommId { get; set; }
        public string OldWhatMenu { get; set; }
        public string OldBUTTLEVEL { get; set; }
        public string OldBUTTON { get; set; }
        public string OldGROUP { get; set; }
        public string OldDESC { get; set; }
        public string OldBBACKCOLOR { get; set; }
        public string OldBFORECOLOR { get; set; }
        public bool OverrideYardCaption { get; set; }
    
        public virtual Commodity Commodity { get; set; }
        public virtual Inventory Inventory { get; set; }
        public virtual Menu Menu { get; set; }
        public virtual Menu Menu1 { get; set; }
    }
}
