/*
 * Parameterless request paired with GetCollectionResponse<FormParameterInformation>. The request
 * adds no inputs beyond BaseRequest, and the response inherits its collection from the generic
 * base.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    using FenlaRa.Service.Contracts.BackOffice.Information.Form;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    public class GetSettingFormParameterCollectionRequest : BaseRequest
    {
        #region Public Constructors

        public GetSettingFormParameterCollectionRequest()
        {
        }

        #endregion Public Constructors
    }

    public class GetSettingFormParameterCollectionResponse : GetCollectionResponse<FormParameterInformation>
    {
        #region Public Constructors

        public GetSettingFormParameterCollectionResponse()
        {
        }

        #endregion Public Constructors
    }
}
