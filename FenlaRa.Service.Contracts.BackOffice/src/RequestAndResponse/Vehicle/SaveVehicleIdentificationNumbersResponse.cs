/*
 * Response with no members of its own beyond those of BaseResponse.
 */
#region


#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    public class SaveVehicleIdentificationNumbersResponse : BaseResponse
    {
    }
}
