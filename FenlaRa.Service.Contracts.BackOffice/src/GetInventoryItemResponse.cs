using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryItemResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetInventoryItemResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryItemResponse()
		{
            // The item is created empty and the yard name is set to an empty string, so callers
            // never get null here. YardName has no DataMember attribute.
            InventoryItem = new InventoryInformation();
            YardName = string.Empty;
		}

        /// <summary>
        /// The inventory item information.
        /// </summary>
        [DataMember(IsRequired = true)]
        public InventoryInformation InventoryItem { get; set; }

        /// <summary>
        /// The yard the selected inventory item is filed under.
        /// </summary>
        public string YardName { get; set; }
    }
}
