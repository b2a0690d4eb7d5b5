using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// This data contract is used to return one Customer Address and a corrisponding
    /// CustomerAddressHour for a single day, this is good for getting dispatch information.
    /// </summary>
    [DataContract]
    public class CustomerAddressDispatchHoursInformation
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public CustomerAddressDispatchHoursInformation()
        {
            // The display string starts empty and is filled with a text description of the hours
            // for this address.
            CustomerAddressDisplay = string.Empty;
            // The address is created up front so it is never null on a locally built instance.
            CustomerAddress = new CustomerAddressInformation();
            // The hour entry starts null because it covers a single day and may not exist. It is
            // still IsRequired, so the member must be present in a message, though its value may
            // be null.
            AddressHour = null;
        }
        /// <summary>
        /// A specified Customer Address
        /// </summary>
        [DataMember(IsRequired = true)]
        public CustomerAddressInformation CustomerAddress { get; set; }
        /// <summary>
        /// A specified CustomerAddresshour that works will correspond with the specified
        /// Customer Address.
        /// </summary>
        [DataMember(IsRequired=true)]
        public CustomerAddressHoursInformation AddressHour { get; set; }
        /// <summary>
        /// Holds a display string describing the hours of the customer address.
        /// </summary>
        [DataMember(IsRequired=true)]
        public string CustomerAddressDisplay { get; set; }
    }
}
