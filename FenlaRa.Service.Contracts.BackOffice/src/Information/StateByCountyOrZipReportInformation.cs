/*
 * One report row tying a location (state, county and zip) to a commodity code, its government
 * metal and commodity group with their descriptions, a net weight, an extended amount and the
 * source ticket.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class StateByCountyOrZipReportInformation
    {
        public StateByCountyOrZipReportInformation()
        {
            County = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            CommCode = string.Empty;
            // GovMetalUdlvId and CommodityGroupUdlvId are nullable but start as Guid.Empty rather
            // than null, so code that tests for a missing value must handle both.
            GovMetalUdlvId = Guid.Empty;
            GovMetalDesc = string.Empty;
            CommodityGroupUdlvId = Guid.Empty;
            CommGroupDesc = string.Empty;
            // NetWeight and ExtendedAmount are stored as given; the class derives neither from the
            // other or from any price.
            NetWeight = Decimal.Zero;
            ExtendedAmount = Decimal.Zero;
            TicketNumber = 0;
            TicketHeadId = Guid.Empty;
            PrintDescription = string.Empty;
            DateCreated = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public string County { get; set; }

        [DataMember(IsRequired = true)]
        public string State { get; set; }

        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        [DataMember(IsRequired = true)]
        public string CommCode { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? GovMetalUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public string GovMetalDesc { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CommodityGroupUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public string CommGroupDesc { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        /// <summary>
        /// TicketNumber is a 64-bit number that starts at 0. It sits alongside TicketHeadId, which
        /// starts as Guid.Empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int64 TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
    }
}
