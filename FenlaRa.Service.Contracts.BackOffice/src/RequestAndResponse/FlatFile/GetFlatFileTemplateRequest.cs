/*
 * Request for a single flat-file template by id. The constructor sets FlatFileTemplateId to
 * Guid.Empty, which equals the Guid default, so a request sent without an id carries the empty
 * Guid.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile
{
    public class GetFlatFileTemplateRequest : BaseRequest
    {
        public GetFlatFileTemplateRequest()
        {            
            FlatFileTemplateId = Guid.Empty;
        }

        [DataMember]
        public Guid FlatFileTemplateId { get; set; }
    }
}
