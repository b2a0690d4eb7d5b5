using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region Save
	/// <summary>
	/// Save Work Order Request
	/// </summary>
	public class SaveWorkOrderRequest : SessionUpdateRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SaveWorkOrderRequest()
		{
			// Starts as an empty work order; the caller fills it before saving.
			WorkOrder = new WorkOrderInformation();
			// Marks the session item as a work order so the save goes through the work order lock;
			// the enum is sent as its int value.
			SessionItemType = (int)BackOffice.SessionItemType.WorkOrder;
		}

		/// <summary>
		/// Work Order to save
		/// </summary>
		[DataMember(IsRequired = true)]
		public WorkOrderInformation WorkOrder { get; set; }
	}

	/// <summary>
	/// Save Work Order Response
	/// </summary>
	public class SaveWorkOrderResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public SaveWorkOrderResponse()
		{
			// Zero is the value before the service fills in the saved work order's number.
			WorkOrderNumber = 0;
		}
		/// <summary>
		/// Work Order number
		/// </summary>
		[DataMember(IsRequired = true)]
		public long WorkOrderNumber { get; set; }

	}
	#endregion

	#region Update
    /// <summary>
    /// Update Work Order Trip Information Request
    /// </summary>
    public class UpdateWorkOrderTripInfoRequest : SessionUpdateRequest
	{
		/// <summary>
		/// Ctor
		/// </summary>
        public UpdateWorkOrderTripInfoRequest()
		{
			// Work orders and their related tasks are sent together in one request; both lists
			// start empty.
			WorkOrders = new List<WorkOrderTripQuickInformation>();
            RelatedTasks = new List<DispatchTaskInformation>();
			// Uses the work order lock type, the same as the save and get requests.
			SessionItemType = (int)BackOffice.SessionItemType.WorkOrder;
		}

		/// <summary>
        /// The set of WorkOrders with new information
		/// </summary>
		[DataMember(IsRequired = true)]
        public List<WorkOrderTripQuickInformation> WorkOrders { get; set; }

        /// <summary>
        /// The set of Tasks with the updated information
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<DispatchTaskInformation> RelatedTasks { get; set; } 
    }

    /// <summary>
    /// Update Work Order Trip Information Response
    ///</summary>
    public class UpdateWorkOrderTripInfoResponse : BaseResponse
    {
    }

    /// <summary>
    /// Update Work Order Status Request
    ///</summary>
    public class UpdateWorkOrderStatusRequest : BaseRequest
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public UpdateWorkOrderStatusRequest()
        {
            // Guid.Empty means no work order chosen; set the real id before sending.
            WorkOrderId = Guid.Empty;
            // Status is a plain int and must match the values the service expects for work order
            // status.
            Status = 0;
        }

        /// <summary>
        /// The Status of this work order
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Status { get; set; }

        /// <summary>
        /// The Id of the WorkOrder being modified
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid WorkOrderId { get; set; }
    }

    /// <summary>
    /// Update Work Order Status Response
    ///</summary>
    public class UpdateWorkOrderStatusResponse : BaseResponse
    {
    }
    #endregion
    #region Get

    #region Basic

    /// <summary>
    /// Get Work Order Request
    /// </summary>
    public class GetWorkOrderRequest : SessionUpdateRequest
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public GetWorkOrderRequest()
        {
            // Guid.Empty means no work order chosen yet.
            WorkOrderId = Guid.Empty;
            // Even this plain get is a session request tagged with the work order lock type.
            SessionItemType = (int)BackOffice.SessionItemType.WorkOrder;
        }

        /// <summary>
        /// The Id of the WorkOrder to get
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid WorkOrderId { get; set; }
    }

	/// <summary>
	/// Get Work Order Response
	/// </summary>
    public class GetWorkOrderResponse : BaseResponse
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public GetWorkOrderResponse()
		{
            // Starts as an empty work order so the response always carries an object.
            WorkOrder = new WorkOrderInformation();
		}
		
        /// <summary>
        /// Work Order
		/// </summary>
		[DataMember(IsRequired = true)]
        public WorkOrderInformation WorkOrder { get; set; }
    }


    /// <summary>
    /// Get Work Order for Edit Request
    /// </summary>
    public class GetWorkOrderForEditRequest : SessionUpdateRequest
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public GetWorkOrderForEditRequest()
        {
            // Guid.Empty means no work order chosen yet.
            WorkOrderId = Guid.Empty;
            // Locking is on by default; set Lock to false to read the work order for edit without
            // taking the lock.
            Lock = true;
            // Uses the work order lock type, the same as the save request.
            SessionItemType = (int)BackOffice.SessionItemType.WorkOrder;
        }
		/// <summary>
        /// The Id of the WorkOrder to be edited
		/// </summary>
		[DataMember(IsRequired = true)]
        public Guid WorkOrderId { get; set; }

		/// <summary>
		/// whether this be locking up the work order
		/// </summary>
		[DataMember(IsRequired = true)]
        public bool Lock { get; set; }
    }

    /// <summary>
    /// Get Work Order For Edit Response
    /// </summary>
    public class GetWorkOrderForEditResponse : BaseResponse
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public GetWorkOrderForEditResponse()
        {
            // Starts as an empty work order; LockedBy and LockedOnWorkstation are not set here and
            // stay null until the service fills them.
            WorkOrder = new WorkOrderInformation();
        }

        /// <summary>
        /// The Work Order packet of work order data being editted
        /// </summary>
        [DataMember(IsRequired = true)]
        public WorkOrderInformation WorkOrder { get; set; }

		/// <summary>
		/// Locked By
		/// </summary>
		[DataMember(IsRequired = true)]
        public string LockedBy { get; set; }

		/// <summary>
		/// Locked By Workstation
		/// </summary>
		[DataMember(IsRequired = true)]
        public string LockedOnWorkstation { get; set; }

		/// <summary>
		/// ItemLockEnum
		/// </summary>
		[DataMember(IsRequired = true)]
        public ItemLockEnum ItemLockEnum { get; set; }
    }
    #endregion
    #endregion
}
