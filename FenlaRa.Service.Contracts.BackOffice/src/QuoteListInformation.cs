using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
      /// <summary>
      /// A data contract used to load quote list from data base
      /// </summary>
      [DataContract]
      public class QuoteListInformation
      {
            /// <summary>
            /// Constructors this instance.
            /// </summary>
            public QuoteListInformation()
            {
                  // Id stays an empty Guid until loaded, unlike contracts that generate a new key.
                  Id = Guid.Empty;
                  Description = string.Empty;
                  CommoditiesAssigned = 0;
                  // Expiration defaults to now, so an unloaded quote reads as expiring today.
                  Expiration = DateHelper.Now();
                  QuoteNumber = 0;
                  // A new quote row is neither reviewed nor disabled.
                  IsReviewed = false;
                  IsDisabled = false;
            }
            ///<summary>Gets or sets a Guid value to indicate the unique Id field from thedatabase.</summary>
            [DataMember(IsRequired = true)]
            public Guid Id { get; set; }
            ///<summary>Gets or sets a Description value</summary>
            [DataMember(IsRequired = true)]
            public string Description { get; set; }
            ///<summary>Gets or sets a CommoditiesAssigned value</summary>
            [DataMember(IsRequired = true)]
            public int CommoditiesAssigned { get; set; }
            ///<summary>Gets or sets a Expiration value</summary>
            [DataMember(IsRequired = true)]
            public DateTime Expiration { get; set; }
            ///<summary>Gets or sets a QuoteNumber value</summary>
            [DataMember(IsRequired = true)]
            public long QuoteNumber { get; set; }
            ///<summary>Gets or sets a IsReviewed value</summary>
            [DataMember(IsRequired = true)]
            public bool IsReviewed { get; set; }
            ///<summary>Gets or sets a IsDisabled value</summary>
            [DataMember(IsRequired = true)]
            public bool IsDisabled { get; set; }
      }
}
