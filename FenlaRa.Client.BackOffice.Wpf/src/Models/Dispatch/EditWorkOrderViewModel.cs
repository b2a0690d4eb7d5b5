/*
 * Runs the work order editor: it loads the task function, yard and container type choices, then
 * either loads an existing work order or builds a new one from the constructor's preset values. A
 * new work order built from an agreement is completed from that agreement. Whichever work order
 * results goes through SetWorkOrder, which also fills the address choices for the order's
 * customer. Saving closes the view on success. A record lock taken during loading is released by
 * the Closed handler, keyed on the _hasLock flag that only LoadData sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Screen model of the work order editor with the values a new work order is preset from.
    /// Loading an existing work order takes its record lock (unless it is opened from the trip
    /// editor), and the lock is released when the view closes.
    /// </summary>
    public class EditWorkOrderViewModel : IdentifiableViewModel, IViewModelExtended
    {
        /// <summary>
        /// Null until SetWorkOrder runs; the Save action stays disabled while it is null.
        /// </summary>
        private WorkOrderInformation _workOrder;
        /// <summary>
        /// True only after an existing work order was loaded with a lock request and was not
        /// reported as locked elsewhere; the Closed handler unlocks only when this is set.
        /// </summary>
        private bool _hasLock;

        public EditWorkOrderViewModel(Guid id, Guid customerId, Guid? agreementId, CurrentSession session, Guid? containerId,
            Guid? locationId, Guid? taskTypeFunctionId, Guid? commodityId, bool fromEditTrip)
        {
            ModelId = id;
            CustomerId = customerId;
            AgreementId = agreementId;
            // A null session leaves the inherited CurrentSession as it was.
            if (session != null) CurrentSession = session;
            ContainerId = containerId;
            LocationId = locationId;
            TaskTypeFunctionId = taskTypeFunctionId;
            CommodityId = commodityId;
            FromEditTrip = fromEditTrip;

            // Save can run only once WorkOrder is set, which happens asynchronously after the
            // lists load.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => SaveData(), (a, o) => WorkOrder != null, brushResourceKey: "CODE.Framework-Icon-Save"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => this.Cancel(), brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            // When loading was refused because another user holds the lock, _hasLock stays false,
            // so closing never releases that user's lock.
            Closed += (s, e) => { if (_hasLock) LockServices.UnlockWorkOrder(WorkOrder.Id); };
            // Started last, so the actions and the Closed handler are in place before any response
            // arrives.
            LoadLists();
        }

        public Guid CustomerId { get; }
        public Guid? AgreementId { get; }
        public Guid? ContainerId { get; }
        public Guid? LocationId { get; }
        public Guid? TaskTypeFunctionId { get; }
        public Guid? CommodityId { get; }
        public bool FromEditTrip { get; }
        /// <summary>
        /// Not set anywhere in this class.
        /// </summary>
        public bool IsCancel { get; set; }

        public EditWorkOrderViewModelLabels Labels { get; } = new EditWorkOrderViewModelLabels();

        public WorkOrderInformation WorkOrder
        {
            get { return _workOrder; }
            // Re-evaluating the actions here is what enables Save once the work order arrives.
            private set
            {
                _workOrder = value;
                InvalidateAllActions();
                NotifyChanged("WorkOrder");
            }
        }

        public ObservableCollection<TaskFunctionDataViewModel> TaskFunctionList { get; } = new ObservableCollection<TaskFunctionDataViewModel>();
        public ObservableCollection<YardListDataViewModel> YardList { get; } = new ObservableCollection<YardListDataViewModel>();
        public ObservableCollection<ContainerTypeDataViewModel> ContainerTypeList { get; } = new ObservableCollection<ContainerTypeDataViewModel>();
        public ObservableCollection<CustomerAddressDataViewModel> CustomerAddressList { get; } = new ObservableCollection<CustomerAddressDataViewModel>();
        public List<EnumsForBinding<WorkOrderStatus>> StatusList => EnumSupport.GetEnumForBinding<WorkOrderStatus>();
        public List<EnumsForBinding<PriorityType>> PriorityTypeList => EnumSupport.GetEnumForBinding<PriorityType>();
        public List<EnumsForBinding<WorkOrderType>> WorkOrderTypeList => EnumSupport.GetEnumForBinding<WorkOrderType>();

        /// <summary>
        /// The task function, yard and container type choices load first; the work order follows.
        /// </summary>
        private void LoadLists()
        {
            // The callback gets all three responses together, so the work order loads only after
            // every list call has finished.
            AsyncWorker.Execute(() => GetTaskFunctionList(new GetTaskFunctionListRequest()), () => GetYardsPermission(new GetYardsPermissionRequest()), () => GetDispatchContainerTypeList(new GetDispatchContainerTypeListRequest()), (r1, r2, r3) =>
            {
                // A failed list shows an error but leaves that list empty and still lets the work
                // order load.
                if (r1.Success)
                    foreach (var function in r1.TaskFunctions)
                    {
                        var row = new TaskFunctionDataViewModel();
                        Mapper.Map(function, row);
                        TaskFunctionList.Add(row);
                    }
                else MessageBoxHelper.ShowError(r1.FailureInformation);

                if (r2.Success)
                    foreach (var yard in r2.Yards.Where(y => !y.IsDisabled))
                    {
                        var row = new YardListDataViewModel();
                        Mapper.Map(yard, row);
                        YardList.Add(row);
                    }
                else MessageBoxHelper.ShowError(r2.FailureInformation);

                if (r3.Success)
                    foreach (var type in r3.ContainerTypes)
                    {
                        var row = new ContainerTypeDataViewModel();
                        Mapper.Map(type, row);
                        ContainerTypeList.Add(row);
                    }
                else MessageBoxHelper.ShowError(r3.FailureInformation);

                LoadData();
            }, this);
        }

        private void LoadData()
        {
            // An empty ModelId means a new work order; any other id loads that record.
            if (ModelId != Guid.Empty)
            {
                // The lock is requested only outside the trip editor, and _hasLock below mirrors
                // that same condition.
                AsyncWorker.Execute(() => GetWorkOrderForEdit(new GetWorkOrderForEditRequest { WorkOrderId = ModelId, Lock = !FromEditTrip }), response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                        return;
                    }
                    // The lock check comes after the success check, so a failed call only shows
                    // its error and leaves the view open.
                    if (response.ItemLockEnum == ItemLockEnum.ItemIsLocked)
                    {
                        MessageBoxHelper.ShowError("Work order " + response.WorkOrder.WorkOrderNumber + " is locked by " + response.LockedBy + " on workstation " + response.LockedOnWorkstation);
                        // The editor closes without setting a work order, so nothing can be saved
                        // over another user's lock.
                        Controller.CloseViewForModel(this);
                        return;
                    }
                    _hasLock = !FromEditTrip;
                    SetWorkOrder(response.WorkOrder);
                }, this);
                return;
            }

            // Built from the constructor presets; a null task type function becomes Guid.Empty,
            // and the source yard comes from YardOptions.YardId.
            var workOrder = new WorkOrderInformation
            {
                CustomerId = CustomerId, AgreementId = AgreementId, DispatchContainerId = ContainerId, CustomerAddressId = LocationId,
                TaskTypeFunctionId = TaskTypeFunctionId ?? Guid.Empty, CommodityId = CommodityId, SourceYardId = YardOptions.YardId
            };
            if (!AgreementId.HasValue)
            {
                SetWorkOrder(workOrder);
                return;
            }

            // A work order added from an agreement takes its customer, address, commodity,
            // container type, priority and work order notes from the agreement.
            AsyncWorker.Execute(() => GetDispatchAgreement(new GetDispatchAgreementRequest { DispatchAgreementId = AgreementId.Value }), response =>
            {
                if (response.Success)
                {
                    var agreement = response.DispatchAgreement;
                    workOrder.CustomerId = agreement.CustomerId;
                    workOrder.CustomerAddressId = agreement.CustomerAddressId;
                    workOrder.CommodityId = agreement.CommodityId;
                    workOrder.ContainerTypeId = agreement.ContainerTypeId;
                    // The agreement's priority enum is stored as its integer value.
                    workOrder.PriorityType = (int)agreement.PriorityType;
                    workOrder.Notes = agreement.WorkOrderNotes;
                }
                else MessageBoxHelper.ShowError(response.FailureInformation);
                SetWorkOrder(workOrder);
            }, this);
        }

        /// <summary>
        /// Each load path calls this at most once, which is why the address list is appended to
        /// without being cleared.
        /// </summary>
        private void SetWorkOrder(WorkOrderInformation workOrder)
        {
            WorkOrder = workOrder;
            // The addresses come from the work order's customer, which for an agreement-based
            // order is the agreement's customer rather than the constructor's CustomerId.
            AsyncWorker.Execute(() => GetCustomerAddresses(new GetCustomerAddressesRequest { CustomerId = workOrder.CustomerId, IncludeDefault = true }), response =>
            {
                if (!response.Success)
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                    return;
                }
                foreach (var address in response.Addresses)
                {
                    var row = new CustomerAddressDataViewModel();
                    Mapper.Map(address, row);
                    // The customer's own (default) address comes with an empty id: the work order
                    // keeps no address id for it.
                    if (row.Id == Guid.Empty) row.Id = null;
                    CustomerAddressList.Add(row);
                }
                // Raised again once the address choices exist, so that anything bound to WorkOrder
                // is re-read against the filled list.
                NotifyChanged("WorkOrder");
            }, this);
        }

        private void SaveData()
        {
            AsyncWorker.Execute(() => SaveWorkOrder(new SaveWorkOrderRequest { WorkOrder = WorkOrder }), response =>
            {
                // On failure the editor stays open with its edits, and the error is shown.
                if (response.Success) Controller.CloseViewForModel(this);
                else MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        #region Service

        /// <summary>
        /// The service wrappers share one shape: a null result, or one that is not of the expected
        /// response type, is replaced by ServiceHelper.PopulateNullResponse, so callers check
        /// Success rather than null.
        /// </summary>
        private static GetTaskFunctionListResponse GetTaskFunctionList(GetTaskFunctionListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetTaskFunctionList(request)) as GetTaskFunctionListResponse ?? ServiceHelper.PopulateNullResponse<GetTaskFunctionListResponse>();
        }

        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            return new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }

        private static GetDispatchContainerTypeListResponse GetDispatchContainerTypeList(GetDispatchContainerTypeListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetDispatchContainerTypeList(request)) as GetDispatchContainerTypeListResponse ?? ServiceHelper.PopulateNullResponse<GetDispatchContainerTypeListResponse>();
        }

        private static GetDispatchAgreementResponse GetDispatchAgreement(GetDispatchAgreementRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetDispatchAgreement(request)) as GetDispatchAgreementResponse ?? ServiceHelper.PopulateNullResponse<GetDispatchAgreementResponse>();
        }

        private static GetCustomerAddressesResponse GetCustomerAddresses(GetCustomerAddressesRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerAddresses(request)) as GetCustomerAddressesResponse ?? ServiceHelper.PopulateNullResponse<GetCustomerAddressesResponse>();
        }

        private static GetWorkOrderForEditResponse GetWorkOrderForEdit(GetWorkOrderForEditRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetWorkOrderForEdit(request)) as GetWorkOrderForEditResponse ?? ServiceHelper.PopulateNullResponse<GetWorkOrderForEditResponse>();
        }

        private static SaveWorkOrderResponse SaveWorkOrder(SaveWorkOrderRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveWorkOrder(request)) as SaveWorkOrderResponse ?? ServiceHelper.PopulateNullResponse<SaveWorkOrderResponse>();
        }

        #endregion
    }
}
