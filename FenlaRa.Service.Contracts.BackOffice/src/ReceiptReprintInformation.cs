/*
 * Data contract adding nothing to QuickReceiptReprintInformation; it reuses every inherited
 * member.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ReceiptReprintInformation : QuickReceiptReprintInformation
    {
    }
}
