using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts;

namespace FenlaRa.Service.Contracts.BackOffice
{
      /// <summary>
      /// A data contract used to pass aggregated PaymentMethod data from a view
      /// </summary>
      [DataContract]
      public class PaymentMethodInformation 
      {

            /// <summary>
            /// Default constructor; a new payment method is given its own key at once.
            /// </summary>
            public PaymentMethodInformation() 
            {
                  Id = Guid.NewGuid();
                  // Code and description start empty rather than null, so they serialize as
                  // required members.
                  CodeValue = string.Empty;
                  Description = string.Empty;
            }

            ///<summary>Gets or sets a Guid value to indicate the unique Id field from thedatabase.</summary>
            [DataMember(IsRequired = true)]
            public Guid Id { get; set; }
            
            ///<summary>Gets or sets a CodeValue value</summary>
            [DataMember(IsRequired = true)]
            public string CodeValue { get; set; }
            
            ///<summary>Gets or sets a Description value</summary>
            [DataMember(IsRequired = true)]
            public string Description { get; set; }
      }
}
