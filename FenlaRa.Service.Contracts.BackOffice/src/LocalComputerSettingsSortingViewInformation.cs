using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
      /// <summary>
      /// A data contract used to pass LocalComputerSettingsSortingView data
      /// </summary>
      [DataContract]
      public class LocalComputerSettingsSortingViewInformation
      {
            /// <summary>
            /// Constructors this instance.
            /// </summary>
            public LocalComputerSettingsSortingViewInformation()
            {
                // A fresh Guid lets a new sort row be added to a view before it is saved without
                // colliding with other new rows.
                Id = System.Guid.NewGuid();
                // Both foreign keys start empty; the row is only valid once it is linked to a
                // ticket view list and a field.
                SettingsTicketViewListId = System.Guid.Empty;
                TicketViewListFieldId = System.Guid.Empty;
                // Sequence fixes the order in which several sort rows are applied; rows left at
                // zero have no defined order among themselves.
                SortOrder = FenlaRa.Service.Contracts.ServiceConstants.Zero;
                Sequence = FenlaRa.Service.Contracts.ServiceConstants.Zero;
            }

            ///<summary>Gets or sets a Guid value to indicate the unique Id field from thedatabase.</summary>
            [DataMember(IsRequired = true)]
            public System.Guid Id { get; set; }
            ///<summary>Gets or sets a Guid value to indicate the unique Id field in LocalComputerSettingsTicketViewList table.</summary>
            [DataMember(IsRequired = true)]
            public System.Guid SettingsTicketViewListId { get; set; }
            ///<summary>Gets or sets a Guid value to indicate the unique Id field in TicketViewListField table.</summary>
            [DataMember(IsRequired = true)]
            public System.Guid TicketViewListFieldId { get; set; }
            ///<summary>Gets or sets a SortOrder value</summary>
            [DataMember(IsRequired = true)]
            public int SortOrder { get; set; }
            ///<summary>Gets or sets a Sequence value</summary>
            [DataMember(IsRequired = true)]
            public int Sequence { get; set; }
      }
}
