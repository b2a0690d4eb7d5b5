/*
 * Response message returning one DateTime, DueDate, which the constructor sets from
 * DateHelper.Now(), so an unfilled response carries the value that call gave at construction.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPaymentTermDueDateResponse : BaseResponse
    {
        public GetPaymentTermDueDateResponse() :
            base()
        {
            this.DueDate = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public DateTime DueDate { get; set; }
    }
}
