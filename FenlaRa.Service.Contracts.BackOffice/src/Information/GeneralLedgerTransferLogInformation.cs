/*
 * Records one general ledger transfer log entry: id, date, reference number and a text summary. A
 * new entry has a Guid.Empty id, a DateHelper.Min() date and empty text until it is filled.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class GeneralLedgerTransferLogInformation
    {
        public GeneralLedgerTransferLogInformation()
        {
            Id = Guid.Empty;
            Date = DateHelper.Min();
            ReferenceNumber = string.Empty;
            TransferSummary = string.Empty;
        }

        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired=true)]
        public DateTime Date {get; set;}

        [DataMember(IsRequired=true)]
        public string ReferenceNumber { get; set; }

        [DataMember(IsRequired=true)]
        public string TransferSummary { get; set; }        
    }
}
