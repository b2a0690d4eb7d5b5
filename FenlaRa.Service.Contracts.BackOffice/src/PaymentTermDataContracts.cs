using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts;

namespace FenlaRa.Service.Contracts.BackOffice
{
      /// <summary>
      /// A data contract used to pass aggregated PaymentTerm data from a view
      /// </summary>
      [DataContract]
      public class PaymentTermInformation 
      {

            /// <summary>
            /// Default constructor; a new payment term gets a fresh key and zeroed numeric
            /// settings.
            /// </summary>
            public PaymentTermInformation() 
            {
                  Id = Guid.NewGuid();
                  Name = string.Empty;
                  // Value and Grace are plain integers that start at zero, so an unset term has no
                  // term length and no grace period.
                  Value = ServiceConstants.Zero;
                  Grace = ServiceConstants.Zero;
                  // A new term is neither the default nor marked in use; setting IsDefault on one
                  // term does not clear it on others here.
                  IsDefault = false;
                  // PaymentRule starts at zero, the first rule value.
                  PaymentRule = ServiceConstants.Zero;
                  InUse = false;
            }

            ///<summary>Gets or sets a Guid value to indicate the unique Id field from thedatabase.</summary>
            [DataMember(IsRequired = true)]
            public Guid Id { get; set; }
            
            ///<summary>Gets or sets a Name value</summary>
            [DataMember(IsRequired = true)]
            public string Name { get; set; }
            
            ///<summary>Gets or sets a Value value</summary>
            [DataMember(IsRequired = true)]
            public int Value { get; set; }
            
            ///<summary>Gets or sets a Grace value</summary>
            [DataMember(IsRequired = true)]
            public int Grace { get; set; }
            
            ///<summary>Gets or sets a IsDefault value</summary>
            [DataMember(IsRequired = true)]
            public bool IsDefault { get; set; }
            
            ///<summary>Gets or sets a PaymentRule value</summary>
            [DataMember(IsRequired = true)]
            public int PaymentRule { get; set; }
            
            ///<summary>Gets or sets a InUse value</summary>
            [DataMember(IsRequired = true)]
            public bool InUse { get; set; }
      }
      
      /// <summary>
      /// A data contract used to pass PaymentTermList list data in quick mode
      /// </summary>
      public class PaymentTermListInformation
      {
            /// <summary>
            /// Default constructor
            /// </summary>
            public PaymentTermListInformation()
            {
                  // The list form carries only the fields a picker needs: no PaymentRule or InUse
                  // flag.
                  Id = Guid.NewGuid();
                  Name = string.Empty;
                  Value = ServiceConstants.Zero;
                  Grace = ServiceConstants.Zero;
                  IsDefault = false;
            }
            ///<summary>Gets or sets a Guid value to indicate the unique Id field from thedatabase.</summary>
            [DataMember(IsRequired = true)]
            public Guid Id { get; set; }
            ///<summary>Gets or sets a Name value</summary>
            [DataMember(IsRequired = true)]
            public string Name { get; set; }
            ///<summary>Gets or sets a Value value</summary>
            [DataMember(IsRequired = true)]
            public int Value { get; set; }
            ///<summary>Gets or sets a Grace value</summary>
            [DataMember(IsRequired = true)]
            public int Grace { get; set; }
            ///<summary>Gets or sets a IsDefault value</summary>
            [DataMember(IsRequired = true)]
            public bool IsDefault { get; set; }
      }
}
