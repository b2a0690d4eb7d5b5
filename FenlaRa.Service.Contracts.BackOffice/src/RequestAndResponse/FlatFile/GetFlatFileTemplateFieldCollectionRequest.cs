/*
 * Request for the fields that belong to one flat-file template, named by FlatFileTemplateId; an
 * unset id stays Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile
{
    public class GetFlatFileTemplateFieldCollectionRequest : BaseRequest
    {
        [DataMember]
        public Guid FlatFileTemplateId { get; set; }
    }
}
