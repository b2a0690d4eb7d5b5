/*
 * Reply to an orphan scan image delete; it adds no members to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteOrphanScanImageResponse : BaseResponse
    {
        public DeleteOrphanScanImageResponse()
            : base()
        { }
    }
}
