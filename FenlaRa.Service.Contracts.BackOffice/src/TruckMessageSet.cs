using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region Truck
	#region Save
	/// <summary>
	/// Save Truck Request
	/// </summary>
	[DataContract]
    public class SaveTruckRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SaveTruckRequest()
		{
            // Starts as an empty truck; the caller fills it before saving.
            Truck = new TruckInformation();
		}

		/// <summary>
		/// Truck Information to save
		/// </summary>
		[DataMember(IsRequired = true)]
        public TruckInformation Truck { get; set; }
	}
	/// <summary>
	/// Save Truck Response
	/// </summary>
	[DataContract]
    public class SaveTruckResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SaveTruckResponse()
		{
		}
	}
	#endregion

	#region Basic
	/// <summary>
	/// Get Truck Request
	/// </summary>
	[DataContract]
    public class GetTruckRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckRequest()
		{
            // Guid.Empty means no truck chosen; set the real id before sending.
            TruckId = Guid.Empty;
		}

		/// <summary>
		/// Truck Id
		/// </summary>
		[DataMember(IsRequired = true)]
        public Guid TruckId { get; set; }
	}

	/// <summary>
	/// Get Truck Response
	/// </summary>
	[DataContract]
    public class GetTruckResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckResponse()
		{
            // Starts as an empty truck so the response always carries an object.
            Truck = new TruckInformation();
		}

		/// <summary>
		/// Truck
		/// </summary>
		[DataMember(IsRequired = true)]
        public TruckInformation Truck { get; set; }
    }
	#endregion

	#region List
	/// <summary>
	/// Get Truck List Request
	/// </summary>
	[DataContract]
    public class GetTruckListRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckListRequest()
		{
            // Status and truck type filters are lists of ids and start empty.
            TruckStatusList = new List<Guid>();
            TruckTypesList = new List<Guid>();
            // Inactive trucks are left out by default.
            IncludeInactive = false;
		}

		/// <summary>
		/// Include Inactive Parts of query
		/// </summary>
		[DataMember(IsRequired = true)]
        public bool IncludeInactive { get; set; }
		/// <summary>
		/// List of status id's
		/// </summary>
		[DataMember(IsRequired = true)]
        public List<Guid> TruckStatusList { get; set; }
		/// <summary>
		/// List of truck type id's
		/// </summary>
		[DataMember(IsRequired = true)]
        public List<Guid> TruckTypesList { get; set; }
    }

	/// <summary>
	/// Get Truck List Response
	/// </summary>
	[DataContract]
    public class GetTruckListResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckListResponse()
		{
            // Starts empty so a list call with no trucks returns an empty list.
            Trucks = new List<TruckListInformation>();
		}
		/// <summary>
		/// List of found trucks
		/// </summary>
		[DataMember(IsRequired = true)]
        public List<TruckListInformation> Trucks { get; set; }
    }
	#endregion

	#region Search
	/// <summary>
	/// Search Truck Request
	/// </summary>
	[DataContract]
    public class SearchTruckRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SearchTruckRequest()
		{
            // Search text starts empty rather than null.
            SearchText = string.Empty;
            TruckStatusList = new List<Guid>();
            // Inactive trucks are left out of a search by default.
            IncludeInactive = false;
            // Truck type filter starts empty, like the status filter.
            TruckTypesList = new List<Guid>();
		}

		/// <summary>
		/// Include Inactive Parts of query
		/// </summary>
		[DataMember(IsRequired = true)]
        public bool IncludeInactive { get; set; }
		/// <summary>
		/// List of status ids
		/// </summary>
		[DataMember(IsRequired = true)]
        public List<Guid> TruckStatusList { get; set; }
		/// <summary>
		/// Search Text
		/// </summary>
		[DataMember(IsRequired = true)]
        public string SearchText { get; set; }
		/// <summary>
		/// List of truck type ids
		/// </summary>
		[DataMember(IsRequired = true)]
        public List<Guid> TruckTypesList { get; set; }
	}

	/// <summary>
	/// Search Truck Response
	/// </summary>
	[DataContract]
    public class SearchTruckResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SearchTruckResponse()
		{
            // Starts empty so a search with no matches returns an empty list.
            Trucks = new List<TruckListInformation>();
		}
		/// <summary>
		/// List of found trucks
		/// </summary>
		[DataMember(IsRequired = true)]
        public List<TruckListInformation> Trucks { get; set; }
    }
	#endregion
	#endregion


	#region Truck Type
	#region Save
	/// <summary>
	/// Save Truck Type Request
	/// </summary>
	[DataContract]
	public class SaveTruckTypeRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SaveTruckTypeRequest()
		{
			// Starts as an empty truck type; the caller fills it before saving.
			TruckType = new TruckTypeInformation();
		}

		/// <summary>
		/// Truck Type Information to save
		/// </summary>
		[DataMember(IsRequired = true)]
		public TruckTypeInformation TruckType { get; set; }
	}
	/// <summary>
	/// Save Truck Type Response
	/// </summary>
	[DataContract]
	public class SaveTruckTypeResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SaveTruckTypeResponse()
		{
		}
	}
	#endregion

	#region Basic
	/// <summary>
	/// Get Truck Type Request
	/// </summary>
	[DataContract]
	public class GetTruckTypeRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckTypeRequest()
		{
			// Guid.Empty means no truck type chosen yet.
			TruckTypeId = Guid.Empty;
		}

		/// <summary>
		/// Truck Type Id
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid TruckTypeId { get; set; }
	}

	/// <summary>
	/// Get Truck Type Response
	/// </summary>
	[DataContract]
	public class GetTruckTypeResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckTypeResponse()
		{
			// Starts as an empty truck type so the response always carries an object.
			TruckType = new TruckTypeInformation();
			// The response also carries every container type alongside the one truck type; starts
			// empty.
			AllContainerTypes = new List<ContainerTypeInformation>();
		}

		/// <summary>
		/// Truck Type
		/// </summary>
		[DataMember(IsRequired = true)]
		public TruckTypeInformation TruckType { get; set; }
		/// <summary>
		/// List of all container types
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<ContainerTypeInformation> AllContainerTypes { get; set; }
	}
	#endregion

	#region List
	/// <summary>
	/// Get Truck Type List Request
	/// </summary>
	[DataContract]
	public class GetTruckTypeListRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckTypeListRequest()
		{
		}
	}

	/// <summary>
	/// Get Truck Type List Response
	/// </summary>
	[DataContract]
	public class GetTruckTypeListResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckTypeListResponse()
		{
			// Starts empty so a list call with no truck types returns an empty list.
			TruckTypes = new List<TruckTypeInformation>();
		}
		/// <summary>
		/// List of found truck types
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<TruckTypeInformation> TruckTypes { get; set; }
	}
	#endregion

	#region Search
	/// <summary>
	/// Search Truck Type Request
	/// </summary>
	[DataContract]
	public class SearchTruckTypeRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SearchTruckTypeRequest()
		{
			// Search text starts empty rather than null.
			SearchText = string.Empty;
		}

		/// <summary>
		/// Search Text
		/// </summary>
		[DataMember(IsRequired = true)]
		public string SearchText { get; set; }
	}

	/// <summary>
	/// Search Truck Type Response
	/// </summary>
	[DataContract]
	public class SearchTruckTypeResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SearchTruckTypeResponse()
		{
			// Starts empty so a search with no matches returns an empty list.
			TruckTypes = new List<TruckTypeInformation>();
		}
		/// <summary>
		/// List of found truck types
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<TruckTypeInformation> TruckTypes { get; set; }
	}
	#endregion
	#endregion


	/// <summary>
	/// Get Truck Status By Ids Request
	/// </summary>
	public class GetTruckStatusByIdsRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckStatusByIdsRequest()
		{
			// Status ids to look up; an empty list asks for none.
			Ids = new List<Guid>();
		}
		/// <summary>
		/// List of ids
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<Guid> Ids { get; set; }
	}

	/// <summary>
	/// Get Truck Status By Ids Response
	/// </summary>
	public class GetTruckStatusByIdsResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckStatusByIdsResponse()
		{
			// Truck statuses are user defined list values, not a fixed enum.
			Statuses = new List<UserDefinedListValueInformation>();
		}

		/// <summary>
		/// List of statuses
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<UserDefinedListValueInformation> Statuses { get; set; }
	}


	/// <summary>
	/// Get Truck By Ids Request
	/// </summary>
	public class GetTruckByIdsRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckByIdsRequest()
		{
			// Truck ids to look up; an empty list asks for none.
			Ids = new List<Guid>();
		}
		/// <summary>
		/// List of ids
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<Guid> Ids { get; set; }
	}

	/// <summary>
	/// Get Truck By Ids Response
	/// </summary>
	public class GetTruckByIdsResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckByIdsResponse()
		{
			// Starts empty so ids with no matching trucks give an empty list.
			Trucks = new List<TruckListInformation>();
		}

		/// <summary>
		/// List of trucks
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<TruckListInformation> Trucks { get; set; }
	}


	/// <summary>
	/// Get Truck Type By Ids Request
	/// </summary>
	public class GetTruckTypeByIdsRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckTypeByIdsRequest()
		{
			// Truck type ids to look up; an empty list asks for none.
			Ids = new List<Guid>();
		}
		/// <summary>
		/// List of ids
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<Guid> Ids { get; set; }
	}

	/// <summary>
	/// Get Truck Type By Ids Response
	/// </summary>
	public class GetTruckTypeByIdsResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckTypeByIdsResponse()
		{
			// Starts empty so ids with no matching truck types give an empty list.
			TruckTypes = new List<TruckTypeInformation>();
		}

		/// <summary>
		/// List of truck types
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<TruckTypeInformation> TruckTypes { get; set; }
	}





	/// <summary>
	/// Get Truck Status List Request
	/// </summary>
	public class GetTruckStatusListRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckStatusListRequest()
		{
		}
	}

	/// <summary>
	/// Get Truck Status List Response
	/// </summary>
	public class GetTruckStatusListResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetTruckStatusListResponse()
		{
			// Truck statuses are user defined list values; the list starts empty.
			Statuses = new List<UserDefinedListValueInformation>();
		}

		/// <summary>
		/// List of statuses
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<UserDefinedListValueInformation> Statuses { get; set; }
	}
}
