/*
 * Response with no members of its own beyond those of BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class UpdateDatabaseResponse : BaseResponse
    {
    }
}
