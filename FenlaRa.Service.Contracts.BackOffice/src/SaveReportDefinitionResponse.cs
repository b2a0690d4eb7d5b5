/*
 * Returns the Id from a report definition save. The constructor leaves it unset, so it starts as
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveReportDefinitionResponse : BaseResponse
    {
        public SaveReportDefinitionResponse()
            : base()
        { }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
