/*
 * Bundles ten collections for mobile dispatch into one object: trips, containers, yard locations,
 * customer addresses, commodities, trucks, customers, container types, task types and task
 * functions.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    #region references
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.Mobile;
    using CODE.Framework.Core.Utilities.Extensions;
    #endregion

    public class MobileDispatchInformation
    {
        /// <summary>
        /// Creates empty lists for eight of the ten collections so callers can add to them at once.
        /// TaskTypes and TaskFunctions are not created here and stay null until assigned.
        /// </summary>
        public MobileDispatchInformation()
        {
            Trips = new List<MobileDispatchTripInformation>();
            Containers = new List<MobileDispatchContainerInformation>();
            YardLocations = new List<YardLocationInformation>();
            CustomerAddresses = new List<CustomerAddressInformation>();
            Commodities = new List<CommodityInformation>();
            Trucks = new List<TruckListInformation>();
            Customers = new List<BasicCustomerInformation>();
            ContainerTypes = new List<ContainerTypeInformation>();
        }
        
        [DataMember(IsRequired = true)]
        public List<MobileDispatchTripInformation> Trips { get; set; }
    
        [DataMember(IsRequired = true)]
        public List<MobileDispatchContainerInformation> Containers { get; set; }

        [DataMember(IsRequired = true)]
        public List<YardLocationInformation> YardLocations { get; set; }

        [DataMember(IsRequired = true)]
        public List<CustomerAddressInformation> CustomerAddresses { get; set; }

        [DataMember(IsRequired = true)]
        public List<CommodityInformation> Commodities { get; set; }

        [DataMember(IsRequired = true)]
        public List<TruckListInformation> Trucks { get; set; }

        [DataMember(IsRequired = true)]
        public List<BasicCustomerInformation> Customers { get; set; }

        /// <summary>
        /// TaskTypes, TaskFunctions and ContainerTypes carry DataMember without IsRequired, unlike
        /// the seven lists above. Because the constructor leaves TaskTypes and TaskFunctions null,
        /// readers should check those two for null before use.
        /// </summary>
        [DataMember]
        public List<DispatchTaskTypeInformation> TaskTypes { get; set; }

        [DataMember]
        public List<DispatchTaskTypeFunctionInformation> TaskFunctions { get; set; }

        [DataMember]
        public List<ContainerTypeInformation> ContainerTypes { get; set; }
    }
}
