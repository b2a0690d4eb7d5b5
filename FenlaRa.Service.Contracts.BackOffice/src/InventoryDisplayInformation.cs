using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// Inventory display entity
	/// </summary>
	/// <remarks>
	/// IMPORTANT: Whenever adding a property to this DataContract, you MUST modify the GetHashCode method in the DataContracts.cs file!!!
	/// </remarks>
	[DataContract]
	public class InventoryDisplayInformation
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public InventoryDisplayInformation()
		{
			// Guid.Empty marks a new display item that has not been saved yet.
			Id = Guid.Empty;
			// Colours are hex strings in #RRGGBB form. The defaults give white text on a black
			// background, and replacements should follow the same format.
			ForegroundColor = "#FFFFFF";
			BackgroundColor = "#000000";
			// TextSize defaults to 12. Its unit is set by whatever renders it.
			TextSize = 12;
			MenuText = string.Empty;
		}

		#region Properties ForegroundColor string

		/// <summary>
		/// ForegroundColor string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string ForegroundColor { get; set; }
		#endregion 
		#region Properties BackgroundColor string

		/// <summary>
		/// BackgroundColor string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string BackgroundColor { get; set; }
		#endregion 
		#region Properties TextSize int

		/// <summary>
		/// TextSize int
		/// </summary>
		[DataMember(IsRequired = true)]
		public int TextSize { get; set; }
		#endregion 
		#region Properties MenuText string

		/// <summary>
		/// MenuText string
		/// </summary>
		[DataMember(IsRequired = true)]
		public string MenuText { get; set; }
		#endregion  Properties
		/// <summary>
		/// Inventory ID
		/// </summary>
		/// <value>Empty GUID if a new item</value>
		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }
	}
}
