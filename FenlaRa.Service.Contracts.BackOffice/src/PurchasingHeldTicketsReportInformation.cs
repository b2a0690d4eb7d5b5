using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
      /// <summary>
      /// A data contract used to pass aggregated PurchasingHeldTicketsReport data from a view
      /// </summary>
      [DataContract]
      public class PurchasingHeldTicketsReportInformation
      {

            /// <summary>
            /// Default constructor; every field starts empty, zero or now so a report row is never
            /// partly null.
            /// </summary>
            public PurchasingHeldTicketsReportInformation()
            {
                  Company = string.Empty;
                  // DateCreated defaults to the current time, not the ticket's real creation time;
                  // loaders must overwrite it.
                  DateCreated = DateHelper.Now();
                  // Weights are decimals starting at zero; a row left unfilled shows zero gross,
                  // tare and deduct weight instead of failing.
                  DeductWeight = decimal.Zero;
                  Description = string.Empty;
                  FirstName = string.Empty;
                  GrossWeight = decimal.Zero;
                  LastName = string.Empty;
                  PrintDescription = string.Empty;
                  TareWeight = decimal.Zero;
                  // TicketNumber is a long here, while the receipt contracts carry ticket numbers
                  // as int.
                  TicketNumber = 0;
            }

            ///<summary>Gets or sets a Company value</summary>
            [DataMember(IsRequired = true)]
            public string Company { get; set; }
            ///<summary>Gets or sets a DateCreated value</summary>
            [DataMember(IsRequired = true)]
            public DateTime DateCreated { get; set; }
            ///<summary>Gets or sets a DeductWeight value</summary>
            [DataMember(IsRequired = true)]
            public decimal DeductWeight { get; set; }
            ///<summary>Gets or sets a Description value</summary>
            [DataMember(IsRequired = true)]
            public string Description { get; set; }
            ///<summary>Gets or sets a FirstName value</summary>
            [DataMember(IsRequired = true)]
            public string FirstName { get; set; }
            ///<summary>Gets or sets a GrossWeight value</summary>
            [DataMember(IsRequired = true)]
            public decimal GrossWeight { get; set; }
            ///<summary>Gets or sets a LastName value</summary>
            [DataMember(IsRequired = true)]
            public string LastName { get; set; }
            ///<summary>Gets or sets a PrintDescription value</summary>
            [DataMember(IsRequired = true)]
            public string PrintDescription { get; set; }
            ///<summary>Gets or sets a TareWeight value</summary>
            [DataMember(IsRequired = true)]
            public decimal TareWeight { get; set; }
            ///<summary>Gets or sets a TicketNumber value</summary>
            [DataMember(IsRequired = true)]
            public long TicketNumber { get; set; }
      }
}
