namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    ///     Insert Generic Table Item Response
    /// </summary>
    public class InsertGenericTableItemResponse : BaseResponse
    {
    }
}
