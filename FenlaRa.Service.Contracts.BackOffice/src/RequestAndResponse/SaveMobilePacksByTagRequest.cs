using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Mobile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a request object used by <see cref="ISaveMobilePacksByTagRequestHandler"/> to process a
    /// "SaveMobilePacksByTagRequest"
    /// </summary>
    public class SaveMobilePacksByTagRequest : BaseRequest
    {
        /// <summary>
        /// Each new request is marked as from mobile and not as a response, with no yard and no
        /// scanned packs.
        /// </summary>
        public SaveMobilePacksByTagRequest()
        {
            YardId = Guid.Empty;
            // The scanned packs list starts empty so the required member is never null.
            ScannedPacks = new List<MobilePacksByTagInformation>();
            FromMobile = true;
            IsResponse = false;
        }

        /// <summary>
        /// Value indicating whether or not request is from mobile
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool FromMobile { get; set; }

        /// <summary>
        /// Packs collected from the Scanner
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<MobilePacksByTagInformation> ScannedPacks { get; set; }

        /// <summary>
        /// YardId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// The same MobilePacksByTagInformation type serves requests and responses; this flag tells
        /// which one this is.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsResponse { get; set; }
    }
}
