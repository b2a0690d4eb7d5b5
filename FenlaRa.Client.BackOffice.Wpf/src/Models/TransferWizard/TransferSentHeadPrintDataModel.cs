/*
 * Holds five settable values for a sent transfer head, and the constructor starts each one at a
 * none, zero, empty or null value.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard
{
    /// <summary>
    ///     get Transfer Sent Head Print Data model.
    /// </summary>
    public class TransferSentHeadPrintDataModel
    {
        public TransferSentHeadPrintDataModel()
        {
            ShipmentType = ContractShipmentType.None;
            TransferNumber = 0;
            Id = Guid.Empty;
            // These two nullable ids start as null rather than Guid.Empty, so "not set" stays
            // distinct from an empty Guid.
            BillOfLadingNameUdlvId = null;
            TransferPackListHeadId = null;
        }

        public ContractShipmentType ShipmentType { get; set; }

        public Guid Id { get; set; }

        public long TransferNumber { get; set; }

        public Guid? BillOfLadingNameUdlvId { get; set; }

        public Guid? TransferPackListHeadId { get; set; }

    }
}
