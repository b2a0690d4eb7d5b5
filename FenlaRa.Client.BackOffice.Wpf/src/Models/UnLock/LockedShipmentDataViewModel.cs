/*
 * Shows one locked shipment as five text lines, each read from the Shipment object when the getter
 * runs. The multi flag chosen at construction swaps where the shipment number appears: in line one
 * behind "Shipment #" for a single item, or in line five behind "# " with the yard name in line
 * one.
 */
using System.Globalization;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UnLock
{
    public class LockedShipmentDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        private readonly bool _multi;

        public LockedShipmentDataViewModel(bool multi)
        {
            _multi = multi;

            // An empty record stands in until a real shipment is assigned, so no getter reads
            // through a null reference.
            Shipment = new ShipmentUnlockViewerInformation();
        }

        public long Number
        {
            get { return Shipment.ShipmentNumber; }
        }

        public ShipmentUnlockViewerInformation Shipment { get; set; }

        public override string Text1
        {
            get
            {
                return !_multi ? "Shipment #" + Shipment.ShipmentNumber : Shipment.YardName;
            }
        }

        public override string Text2
        {
            get
            {
                return Shipment.ShipmentLockedWorkstation;
            }
        }

        public override string Text3
        {
            get
            {
                return Shipment.ShipmentLockedUser;
            }
        }

        public override string Text4
        {
            get
            {
                return Shipment.ShipmentLockedOn.ToString();
            }
        }

        public override string Text5
        {
            get
            {
                // Shipment 1234 in multi mode becomes "# 1234" using the invariant culture; single
                // mode returns an empty string so this line stays blank.
                return _multi ? "# " + Shipment.ShipmentNumber.ToString(CultureInfo.InvariantCulture) : "";
            }
        }
    }
}
