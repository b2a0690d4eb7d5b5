namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder
{
    /// <summary>
    /// class AddWorkOrderTaskImageResponse
    /// </summary>
    public class AddWorkOrderTaskImageResponse : BaseResponse
    {
    }
}
