/*
 * Asks whether a given currency is valid for a given drawer and returns a single flag. Both
 * identifiers default to Guid.Empty and are marked as required data members. The answer defaults
 * to false.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer
{
    using System;
    using System.Runtime.Serialization;

    public class GetIsDrawerCurrencyValidRequest : BaseRequest
    {
        #region Public Constructors

        public GetIsDrawerCurrencyValidRequest()
        {
            DrawerId = Guid.Empty;
            CurrencyId = Guid.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public Guid DrawerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }

        #endregion Public Properties
    }

    public class GetIsDrawerCurrencyValidResponse : BaseResponse
    {
        #region Public Constructors

        public GetIsDrawerCurrencyValidResponse()
        {
            // A response built in code without an explicit answer therefore reports the currency
            // as not valid.
            IsValid = false;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public bool IsValid { get; set; }

        #endregion Public Properties
    }
}
