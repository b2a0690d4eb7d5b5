/*
 * Request/response pair with no members of its own. Everything sent or returned comes from
 * BaseRequest and BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Update
{
    public class UpdateFullTextSearchRequest : BaseRequest
    {
        #region Public Constructors

        public UpdateFullTextSearchRequest()
        {
        }

        #endregion Public Constructors
    }

    public class UpdateFullTextSearchResponse : BaseResponse
    {
        #region Public Constructors

        public UpdateFullTextSearchResponse()
        {
        }

        #endregion Public Constructors
    }
}
