using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Asks for the checks in one check account that can go to an ACH transfer. Only the range that
    /// matches AchTransferFilter is used.
    /// </summary>
    public class GetChecksForAchTransferRequest : BaseRequest
    {
        public GetChecksForAchTransferRequest()
        {
            this.CheckAccountId = Guid.Empty;
            this.AchTransferFilter = AchTransferFilter.Check_Number;
            // DateTime.Now is used here, not DateHelper.Now() as in the report contracts, so the
            // default dates may come from a different clock source.
            this.StartDate = DateTime.Now;
            this.EndDate = DateTime.Now;
            // Both check numbers default to 0. With the default Check_Number filter, a request
            // left unchanged asks for the range 0 to 0.
            this.StartCheckNumber = 0;
            this.EndCheckNumber = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid CheckAccountId { get; set; }

        /// <summary>
        /// This tells us how we want to filter the checks.
        /// </summary>
        [DataMember(IsRequired = true)]
        public AchTransferFilter AchTransferFilter { get; set; }

        /// <summary>
        /// This is used when AchTransferFilter = AchTransferFilter.Date
        /// It tells us the start date.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// This is used when AchTransferFilter = AchTransferFilter.Date
        /// It tells us the end date.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// This is used when AchTransferFilter = AchTransferFilter.Check_Number
        /// It tells us the start check number.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long StartCheckNumber { get; set; }

        /// <summary>
        /// This is used when AchTransferFilter = AchTransferFilter.Check_Number
        /// It tells us the end check number.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long EndCheckNumber { get; set; }
    }
}
