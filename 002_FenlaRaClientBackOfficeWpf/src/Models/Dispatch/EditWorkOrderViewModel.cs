using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Screen model of the work order editor with the values a new work order is preset from.
    /// The first commit holds no view for it.
    /// </summary>
    public class EditWorkOrderViewModel : IdentifiableViewModel
    {
        public EditWorkOrderViewModel(Guid id, Guid customerId, Guid? agreementId, CurrentSession session, Guid? containerId,
            Guid? locationId, Guid? taskTypeFunctionId, Guid? commodityId, bool fromEditTrip)
        {
            ModelId = id;
            CustomerId = customerId;
            AgreementId = agreementId;
            if (session != null) CurrentSession = session;
            ContainerId = containerId;
            LocationId = locationId;
            TaskTypeFunctionId = taskTypeFunctionId;
            CommodityId = commodityId;
            FromEditTrip = fromEditTrip;
        }

        public Guid CustomerId { get; }
        public Guid? AgreementId { get; }
        public Guid? ContainerId { get; }
        public Guid? LocationId { get; }
        public Guid? TaskTypeFunctionId { get; }
        public Guid? CommodityId { get; }
        public bool FromEditTrip { get; }
    }
}
