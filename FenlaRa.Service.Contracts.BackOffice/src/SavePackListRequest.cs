/*
 * Save request that carries one pack list head on top of SessionUpdateRequest; the constructor
 * creates it empty for callers to fill.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SavePackListRequest : SessionUpdateRequest
    {
        public SavePackListRequest()
        {
            PackList = new PackListHeadInformation();
        }

        [DataMember(IsRequired = true)]
        public PackListHeadInformation PackList { get; set; }
    }
}
