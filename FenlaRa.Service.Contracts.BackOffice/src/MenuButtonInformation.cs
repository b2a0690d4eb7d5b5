using System;
using System.Runtime.Serialization;
using System.Diagnostics;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A class digest to provide the needed information to create a menu button on the Touch View screen
    /// </summary>
    [DataContract]
    [DebuggerDisplay("{BehaviorType} {Caption}")]
    public class MenuButtonInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MenuButtonInformation()
        {
            // Touch View button defaults: white 11-point text on black, placed at row 0, column 0,
            // with no action.
            Id = Guid.Empty;
            MenuId = Guid.Empty;
            // The three target IDs are nullable. A button normally uses at most the one that
            // matches its BehaviorType, so null means "no target of that kind".
            CommodityId = null;
            InventoryId = null;
            GoToMenuId = null;
            ControllerName = string.Empty;
            ViewName = string.Empty;
            Caption = string.Empty;
            FontSize = 11;
            BackgroundColor = "#000000";
            ForegroundColor = "#FFFFFF";
            Row = 0;
            Column = 0;
            // RowSpan and ColumnSpan start at 0, not 1. Whoever lays out the button has to set a
            // positive span for it to occupy any grid cells.
            RowSpan = 0;
            ColumnSpan = 0;
            // NoAction is the default, so a button that has not been configured does nothing when
            // pressed.
            BehaviorType = TouchViewActionBehavior.NoAction;
            IsReward = false;
            // ProcessingOff is nullable. Null means the state is unknown, which is distinct from
            // an explicit false.
            ProcessingOff = null;
            OverrideYardCaption = false;
        }


        /// <summary>
        /// Unique Id for this item
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// ID of the menu this button displays on
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid MenuId { get; set; }
        /// <summary>
        /// ID of the commodity this button buys
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CommodityId { get; set; }
        /// <summary>
        /// ID of the inventory this button sells
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? InventoryId { get; set; }
        /// <summary>
        /// ID of the new menu to display if this button has behavior to go to a different menu
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? GoToMenuId { get; set; }
        /// <summary>
        /// The MVC controller to execute on button press
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ControllerName { get; set; }
        /// <summary>
        /// The MVC view to show on button press
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ViewName { get; set; }
        /// <summary>
        /// The caption to show on the button
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Caption { get; set; }
        /// <summary>
        /// The size of the text to show on the button
        /// </summary>
        [DataMember(IsRequired = true)]
        public int FontSize { get; set; }
        /// <summary>
        /// The foreground color of tohe button 
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ForegroundColor { get; set; }
        /// <summary>
        /// the button background color
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BackgroundColor { get; set; }
        /// <summary>
        /// The button display row
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Row { get; set; }
        /// <summary>
        /// The button display column
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Column { get; set; }
        /// <summary>
        /// The number of rows the button spans up and down
        /// </summary>
        [DataMember(IsRequired = true)]
        public int RowSpan { get; set; }
        /// <summary>
        /// HHow many columns the button spans left to right
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ColumnSpan { get; set; }
        /// <summary>
        /// The behavior of the button
        /// </summary>
        [DataMember(IsRequired = true)]
        public TouchViewActionBehavior BehaviorType { get; set; }
        /// <summary>
        /// if processing is off, we know to disable the button
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean? ProcessingOff { get; set; }
        /// <summary>
        /// Mark whether or not the inventory item is a reward
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IsReward { get; set; }
        /// <summary>
        /// Marks whether the caption will be overridden diring processing
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean OverrideYardCaption { get; set; }
    }
}
