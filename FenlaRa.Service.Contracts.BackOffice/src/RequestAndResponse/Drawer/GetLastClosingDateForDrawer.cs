/*
 * Request/response pair that sends one drawer identifier and returns one DateTime for that
 * drawer's last closing, marked as a required member.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer
{
    using System;
    using System.Runtime.Serialization;

    public class GetLastClosingDateForDrawerRequest : BaseRequest
    {
        #region Public Constructors

        public GetLastClosingDateForDrawerRequest()
        {
            DrawerId = Guid.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public Guid DrawerId { get; set; }

        #endregion Public Properties
    }

    public class GetLastClosingDateForDrawerResponse : BaseResponse
    {
        #region Public Constructors

        public GetLastClosingDateForDrawerResponse()
        {
            // Seeded from DateHelper.Now() at construction instead of DateTime's default value, so
            // a response whose date is never assigned carries whatever that call returned when it
            // was built.
            LastCloseDate = DateHelper.Now();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public DateTime LastCloseDate { get; set; }

        #endregion Public Properties
    }
}
