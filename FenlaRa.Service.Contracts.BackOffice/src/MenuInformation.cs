/*
 * Describes a menu for the data contract. It holds the menu's name, type text, grid size, a
 * numeric menu type, an optional yard id, creation and change times, and its list of
 * MenuButtonInformation entries. Every member is marked required, so each one, nullable ones
 * included, is written out when serialized, and data lacking any of them does not meet the
 * contract.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class MenuInformation
    {
        public MenuInformation()
        {
            Id = Guid.Empty;  
            Name = string.Empty;
            Type = string.Empty;
            Rows = 0;
            Columns = 0;
            Buttons = new List<MenuButtonInformation>();
            MenuType = 0;
            // The creation time comes from DateHelper.Now() at construction, while DateModified
            // and YardId start as null until set.
            DateCreated = DateHelper.Now();
            DateModified = null;
            YardId = null;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Type { get; set; }

        [DataMember(IsRequired = true)]
        public int Rows { get; set; }

        [DataMember(IsRequired = true)]
        public int Columns { get; set; }

        [DataMember(IsRequired = true)]
        public List<MenuButtonInformation> Buttons { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? YardId { get; set; }

        [DataMember(IsRequired = true)]
        public int MenuType { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateModified { get; set; }
    }
}
