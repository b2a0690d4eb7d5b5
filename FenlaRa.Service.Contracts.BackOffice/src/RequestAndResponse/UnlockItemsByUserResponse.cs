namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    ///     Unlock items by user response
    /// </summary>
    public class UnlockItemsByUserResponse : BaseResponse
    {
    }
}
