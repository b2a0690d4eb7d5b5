#region


#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    ///     Basic Update Yard License Data Response
    /// </summary>
    public class UpdateYardLicenseDataResponse : BaseResponse
    {
    }
}
