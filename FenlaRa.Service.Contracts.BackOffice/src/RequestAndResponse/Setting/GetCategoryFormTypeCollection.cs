/*
 * Parameterless request paired with GetCollectionResponse<CategoryFormTypeInformation>. Neither
 * class adds members, so the request's inputs come from BaseRequest and the result container comes
 * entirely from the generic base.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting
{
    using FenlaRa.Service.Contracts.BackOffice.Information.Form;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    public class GetCategoryFormTypeCollectionRequest : BaseRequest
    {
        #region Public Constructors

        public GetCategoryFormTypeCollectionRequest()
        {
        }

        #endregion Public Constructors
    }

    public class GetCategoryFormTypeCollectionResponse : GetCollectionResponse<CategoryFormTypeInformation>
    {
        #region Public Constructors

        public GetCategoryFormTypeCollectionResponse()
        {
        }

        #endregion Public Constructors
    }
}
