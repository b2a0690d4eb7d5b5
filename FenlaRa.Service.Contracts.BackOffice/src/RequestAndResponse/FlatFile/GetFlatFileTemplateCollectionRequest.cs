/*
 * Request for flat-file templates of one FlatFileType, with a switch for including each template's
 * fields. The constructor turns IncludeFields on, so fields come back unless a caller opts out,
 * while FlatFileType keeps the enum's zero value unless set.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.Service.Contracts.BackOffice.Information.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile
{
    public class GetFlatFileTemplateCollectionRequest : BaseRequest
    {
        public GetFlatFileTemplateCollectionRequest()
        {            
            IncludeFields = true;
        }

        [DataMember]
        public Boolean IncludeFields { get; set; }

        [DataMember]
        public FlatFileType FlatFileType { get; set; }
    }
}
