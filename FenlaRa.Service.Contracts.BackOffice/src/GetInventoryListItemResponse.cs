using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryListItemResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetInventoryListItemResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryListItemResponse()
		{
            // The item is created empty and the yard name is set to an empty string. YardName
            // carries no DataMember attribute, unlike InventoryItem.
            InventoryItem = new InventoryListInformation();
            YardName = string.Empty;
        }

        /// <summary>
        /// The inventory item information.
        /// </summary>
        [DataMember(IsRequired = true)]
        public InventoryListInformation InventoryItem { get; set; }

        /// <summary>
        /// The yard the selected inventory item is filed under.
        /// </summary>
        public string YardName { get; set; }
    }
}
