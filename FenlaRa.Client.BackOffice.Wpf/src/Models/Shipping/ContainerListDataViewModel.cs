/*
 * Defines one row of the container search list. The constructor gives every field a default: a
 * fresh Id, an empty yard, zero weights, Pending status and the current local time as the creation
 * date. The container search screen copies each container returned by the service onto a new
 * instance and then sets the status itself. The Number1 and Text1–Text5 overrides then turn the
 * fields into the lines a list item shows, with labels taken from the localized TextOptions list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class ContainerListDataViewModel : StandardViewModel
    {
        public ContainerListDataViewModel()
        {
            Id = Guid.NewGuid();
            CustomerId = null;
            ShipmentHeadId = null;
            YardId = Guid.Empty;
            Description = string.Empty;
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            UnitOfMeasure = string.Empty;
            VehicleIdNumber = string.Empty;
            ContainerNumber = 0;
            UserAssignedNumber = string.Empty;
            ContainerStatus = ContainerStatus.Pending;
            DateCreated = DateTime.Now;
            YardName = string.Empty;
        }

        public string Description { get; set; }

        public Guid Id { get; set; }

        public Guid? CustomerId { get; set; }

        public Guid? ShipmentHeadId { get; set; }

        public Guid YardId { get; set; }

        public decimal GrossWeight { get; set; }

        public decimal TareWeight { get; set; }

        public decimal NetWeight { get; set; }

        public String UnitOfMeasure { get; set; }

        public string VehicleIdNumber { get; set; }

        public long ContainerNumber { get; set; }

        public string UserAssignedNumber { get; set; }

        public ContainerStatus ContainerStatus { get; set; }

        public DateTime DateCreated { get; set; }

        public string YardName { get; set; }

        public string CustomerName { get; set; }

        /// <summary>
        /// ShipmentDisplay reads this sequence, and the constructor does not set it, so it has to
        /// be assigned before ShipmentDisplay or Text2 is read.
        /// </summary>
        public IEnumerable<long> ShipmentNumbers { get; set; }

        public string ShipmentDisplay
        {
            get
            {
                // Shows at most the first three shipment numbers, joined with ", ", and adds "..."
                // when there are more. For example, 10, 20, 30, 40 gives "10, 20, 30..." and 5
                // alone gives "5". An empty sequence gives an empty string, since Aggregate is
                // only reached when there is at least one item.
                var shipmentNumbersList = string.Empty;
                if (ShipmentNumbers.Any())
                {
                    var shipmentNumbersSource = ShipmentNumbers.Select(v => v.ToString()).ToList();
                    int counter = ShipmentNumbers.Count();
                    shipmentNumbersList = shipmentNumbersSource.Take(counter < 3 ? counter : 3).Aggregate((a, z) => (a + ", " + z));
                    if (counter > 3)
                        shipmentNumbersList += "...";
                }

                return shipmentNumbersList;
            }
        }

        #region implementation of IListModel

        public override string Number1
        {
            get { return ContainerNumber.ToString(); }
        }

        public override string Text1
        {
            get { return Description; }
        }

        /// <summary>
        /// A row that has a customer shows the customer name. Without one it shows its shipment
        /// numbers instead, through ShipmentDisplay. Each label lookup uses First, which throws if
        /// TextOptions has no entry for that binding code.
        /// </summary>
        public override string Text2
        {
            get { return CustomerId.HasValue ? TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CustomerName).Text + ": " + CustomerName : TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentID).Text + ": " + ShipmentDisplay; }
        }

        public override string Text3
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContainerID).Text + " #: " + UserAssignedNumber; }
        }

        /// <summary>
        /// The net weight is shown with its unit, so a weight of 12.5 in kg reads as "&lt;Net
        /// label&gt;: 12.5 kg".
        /// </summary>
        public override string Text4
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Net).Text + ": " + NetWeight + " " + UnitOfMeasure; }
        }

        public override string Text5
        {
            get { return YardName; }
        }

        #endregion implementation of IListModel
    }
}
