/*
 * Carries one menu's button-list data across a data contract: an id, a description, type text, a
 * numeric menu type, three lists of Guids, and a row and column count. The constructor sets every
 * member to an empty or zero value, so a new instance can be filled in piece by piece.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class ButtonMenuListInformation
    {
        public ButtonMenuListInformation()
        {
            this.Id = Guid.Empty;
            this.Description = string.Empty;
            this.Type = string.Empty;
            this.MenuType = 0;
            // Each of the three lists is a new, separate instance, so callers can Add ids right
            // away without a null check.
            this.InventoryIds = new List<Guid>();
            this.CommodityIds = new List<Guid>();
            this.GoToMenuIds = new List<Guid>();
            this.Rows = 0;
            this.Columns = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string Type { get; set; }

        [DataMember(IsRequired = true)]
        public int MenuType { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> InventoryIds { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> CommodityIds { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> GoToMenuIds { get; set; }

        [DataMember(IsRequired = true)]
        public int Rows { get; set; }

        [DataMember(IsRequired = true)]
        public int Columns { get; set; }
    }
}
