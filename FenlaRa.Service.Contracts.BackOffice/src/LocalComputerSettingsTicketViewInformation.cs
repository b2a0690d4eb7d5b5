using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
      /// <summary>
      /// A data contract used to pass LocalComputerSettingsTicketView data
      /// </summary>
      [DataContract]
      public class LocalComputerSettingsTicketViewInformation
      {
            /// <summary>
            /// Constructors this instance.
            /// </summary>
            public LocalComputerSettingsTicketViewInformation()
            {
                  // The view gets a new key at once while SettingsId stays empty until it is
                  // attached to a settings record.
                  Id = System.Guid.NewGuid();
                  SettingsId = System.Guid.Empty;
                  // TicketView and ViewStyle start at zero, which is the default selection for
                  // both.
                  TicketView = 0;
                  ViewStyle = 0;
                  // By default a new view shows only today's tickets from this scale; both filters
                  // must be cleared to widen it.
                  CurrentDateOnly = true;
                  ThisScaleOnly = true;
                  DisplayCustomerImage = false;
                  // Both lists start empty rather than null, so callers can add buttons and sort
                  // rows straight away.
                  ButtonList = new List<LocalComputerSettingsButtonViewInformation>();
                  SortList = new List<LocalComputerSettingsSortingViewInformation>();
            }
            ///<summary>Gets or sets a Guid value to indicate the unique Id field from thedatabase.</summary>
            [DataMember(IsRequired = true)]
            public System.Guid Id { get; set; }
            ///<summary>Gets or sets a SettingsId value</summary>
            [DataMember(IsRequired = true)]
            public System.Guid SettingsId { get; set; }
            ///<summary>Gets or sets a CurrentDateOnly value</summary>
            [DataMember(IsRequired = true)]
            public bool CurrentDateOnly { get; set; }
            ///<summary>Gets or sets a ThisScaleOnly value</summary>
            [DataMember(IsRequired = true)]
            public bool ThisScaleOnly { get; set; }
            ///<summary>Gets or sets list of ticket button</summary>
            [DataMember(IsRequired = true)]
            public List<LocalComputerSettingsButtonViewInformation> ButtonList { get; set; }
            ///<summary>Gets or sets list of ticket sorting</summary>
            [DataMember(IsRequired = true)]
            public List<LocalComputerSettingsSortingViewInformation> SortList { get; set; }
            ///<summary>Gets or sets a ViewStyle</summary>
            [DataMember(IsRequired = true)]
            public int ViewStyle { get; set; }
            ///<summary>Gets or sets a TicketView</summary>
            [DataMember(IsRequired = true)]
            public int TicketView { get; set; }
            ///<summary>Gets or sets a DisplayCustomerImage value</summary>
            [DataMember(IsRequired = true)]
            public bool DisplayCustomerImage { get; set; }
      }
}
