/*
 * Reply to the create-children request; it declares no members of its own beyond those
 * BaseResponse supplies.
 */
namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class CreateChildCommoiditiesFromParentsResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public CreateChildCommoiditiesFromParentsResponse()
            : base()
        {

        }
    }
}
