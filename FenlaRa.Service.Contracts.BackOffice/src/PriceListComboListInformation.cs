using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts;

namespace FenlaRa.Service.Contracts.BackOffice
{
      /// <summary>
      /// A data contract used to pass PriceListComboList list data in quick mode
      /// </summary>
      [DataContract]
      public class PriceListComboListInformation
      {
            /// <summary>
            /// Default constructor
            /// </summary>
            public PriceListComboListInformation()
            {
                  // A new key is generated so an unsaved entry still has a distinct Id in a combo
                  // list.
                  Id = Guid.NewGuid();
                  Name = string.Empty;
            }
            ///<summary>Gets or sets a Guid value to indicate the unique Id field from thedatabase.</summary>
            [DataMember(IsRequired = true)]
            public Guid Id { get; set; }
            ///<summary>Gets or sets a Name value</summary>
            [DataMember(IsRequired = true)]
            public string Name { get; set; }
      }
}
