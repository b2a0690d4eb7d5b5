using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region Save
	/// <summary>
	/// Save Route Request
	/// </summary>
	[DataContract]
    public class SaveRouteRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SaveRouteRequest()
		{
            // Starts as an empty route; the caller fills it with the route to be saved.
            Route = new RouteInformation();
		}

		/// <summary>
		/// Route to save
		/// </summary>
		[DataMember(IsRequired = true)]
        public RouteInformation Route { get; set; }
	}
	/// <summary>
	/// Save Route Response
	/// </summary>
	[DataContract]
    public class SaveRouteResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SaveRouteResponse()
		{
		}
	}
	#endregion

	#region Basic
	/// <summary>
	/// Get Route Request
	/// </summary>
	[DataContract]
    public class GetRouteRequest : BaseRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetRouteRequest()
		{
            // Guid.Empty means no route chosen; set the real id before sending.
            RouteId = Guid.Empty;
		}

		/// <summary>
		/// Route Id
		/// </summary>
		[DataMember(IsRequired = true)]
        public Guid RouteId { get; set; }
	}

	/// <summary>
	/// Get Route Response
	/// </summary>
	[DataContract]
    public class GetRouteResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetRouteResponse()
		{
            // Starts as an empty route so the response always carries an object.
            Route = new RouteInformation();
		}

		/// <summary>
        /// Route
		/// </summary>
		[DataMember(IsRequired = true)]
        public RouteInformation Route { get; set; }
    }
	#endregion

    #region List
    /// <summary>
    /// Get Route List Request
    /// </summary>
    [DataContract]
    public class GetRouteListRequest : BaseRequest
    {
        #region Constructors
        /// <summary>
        /// Ctor
        /// </summary>
        public GetRouteListRequest()
        {
            // All yard and state filters start empty; how an empty list is read as a filter is up
            // to the service.
            YardIds = new List<Guid>();
            // Route states travel as plain ints, so the values must match what the service
            // expects.
            RouteStateList = new List<int>();
            IncludeInactive = false;
            // The location filters are nullable; null means no start or end location was given.
            StartLocationId = null;
            // IsRequired still holds for nullable members, so the element must be on the wire even
            // when it is null.
            EndLocationId = null;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Id of yard who's routes to get
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }
        /// <summary>
        /// Include Inactive Routes
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IncludeInactive { get; set; }
        /// <summary>
        /// List of states
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<int> RouteStateList { get; set; }

        /// <summary>
        /// Start Location
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? StartLocationId { get; set; }

        /// <summary>
        /// End Location
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? EndLocationId { get; set; }
        #endregion
    }

    /// <summary>
    /// Get Route List Response
    /// </summary>
    [DataContract]
    public class GetRouteListResponse : BaseResponse
    {
        #region Constructors
        /// <summary>
        /// Ctor
        /// </summary>
        public GetRouteListResponse()
        {
            // Starts empty so a list call with no routes returns an empty list.
            Routes = new List<RouteInformation>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// List of found routes
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<RouteInformation> Routes { get; set; }
        #endregion
    }
    #endregion

    #region Search
    /// <summary>
    /// Search Route Request
    /// </summary>
    [DataContract]
    public class SearchRouteRequest : BaseRequest
    {
        #region Constructors
        /// <summary>
        /// Ctor
        /// </summary>
        public SearchRouteRequest()
        {
            // Search text starts empty rather than null.
            SearchText = string.Empty;
            YardIds = new List<Guid>();
            // Null start and end locations mean those filters were not set; the elements are still
            // required on the wire.
            StartLocationId = null;
            EndLocationId = null;
            // Route states are plain ints and must match the values the service expects.
            RouteStateList = new List<int>();
            IncludeInactive = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// List of yard Ids
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }
        /// <summary>
        /// Start Location Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? StartLocationId { get; set; }
        /// <summary>
        /// EndLocation Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? EndLocationId { get; set; }
        /// <summary>
        /// Include Inactive Parts of query
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IncludeInactive { get; set; }
        /// <summary>
        /// Search Text
        /// </summary>
        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }
        /// <summary>
        /// List of states
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<int> RouteStateList { get; set; }
        #endregion
    }

    /// <summary>
    /// Search Route Response
    /// </summary>
    [DataContract]
    public class SearchRouteResponse : BaseResponse
    {
        #region Constructors
        /// <summary>
        /// Ctor
        /// </summary>
        public SearchRouteResponse()
        {
            // Starts empty so a search with no matches returns an empty list.
            Routes = new List<RouteInformation>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// List of found routes
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<RouteInformation> Routes { get; set; }
        #endregion
    }
    #endregion

    #region Location
    /// <summary>
    /// Get Route Location Request
    /// </summary>
    [DataContract]
    public class GetRouteLocationRequest : BaseRequest
    {
        #region Constructor
        /// <summary>
        /// Ctor
        /// </summary>
        public GetRouteLocationRequest()
        {
            // Guid.Empty means no location chosen yet.
            LocationId = Guid.Empty;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Location Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid LocationId { get; set; }
        #endregion
    }

    /// <summary>
    /// Get Route Location Response
    /// </summary>
    [DataContract]
    public class GetRouteLocationResponse : BaseResponse
    {
        #region Constructors
        /// <summary>
        /// Ctor
        /// </summary>
        public GetRouteLocationResponse()
        {
            // The location comes back as text; empty until the service fills it.
            Location = string.Empty;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Location
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Location { get; set; }
        #endregion
    }
    #endregion

}
