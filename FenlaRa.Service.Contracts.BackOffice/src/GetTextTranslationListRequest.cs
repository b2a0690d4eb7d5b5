/*
 * Adds no members to BaseRequest, so it sends only the base fields.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTextTranslationListRequest : BaseRequest
    {
    }
}
