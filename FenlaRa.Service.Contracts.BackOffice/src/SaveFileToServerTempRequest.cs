/*
 * Request contract carrying a file name and the file's raw bytes; neither has a constructor
 * default, so both start null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveFileToServerTempRequest : BaseRequest
    {
        [DataMember(IsRequired = true)]
        public string FileName { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] File { get; set; }
    }
}
