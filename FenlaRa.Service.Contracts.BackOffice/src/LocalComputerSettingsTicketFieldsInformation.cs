using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
      /// <summary>
      /// A data contract used to pass LocalComputerSettingsTicketFields data
      /// </summary>
      [DataContract]
      public class LocalComputerSettingsTicketFieldsInformation
      {
            /// <summary>
            /// Constructors this instance.
            /// </summary>
            public LocalComputerSettingsTicketFieldsInformation()
            {
                // Each new field row gets its own Guid at construction, so a key read back from
                // the service replaces it on deserialization.
                Id = System.Guid.NewGuid();
                Name = string.Empty;
                Description = string.Empty;
                // All four flags start false, so a new field shows no button and offers no sort on
                // either the shipping or the buying screen until one is set.
                IsShippingButton = false;
                IsShippingSort = false;
                IsBuyingButton = false;
                IsBuyingSort = false;
            }

            ///<summary>Gets or sets a Guid value to indicate the unique Id field from thedatabase.</summary>
            [DataMember(IsRequired = true)]
            public System.Guid Id { get; set; }
            ///<summary>Gets or sets a Name value</summary>
            [DataMember(IsRequired = true)]
            public string Name { get; set; }
            ///<summary>Gets or sets a Description value</summary>
            [DataMember(IsRequired = true)]
            public string Description { get; set; }
            ///<summary>Gets or sets a IsShippingButton value</summary>
            [DataMember(IsRequired = true)]
            public bool IsShippingButton { get; set; }
            ///<summary>Gets or sets a IsShippingSort value</summary>
            [DataMember(IsRequired = true)]
            public bool IsShippingSort { get; set; }
            ///<summary>Gets or sets a IsBuyingButton value</summary>
            [DataMember(IsRequired = true)]
            public bool IsBuyingButton { get; set; }
            ///<summary>Gets or sets a IsBuyingSort value</summary>
            [DataMember(IsRequired = true)]
            public bool IsBuyingSort { get; set; }
      }
}
