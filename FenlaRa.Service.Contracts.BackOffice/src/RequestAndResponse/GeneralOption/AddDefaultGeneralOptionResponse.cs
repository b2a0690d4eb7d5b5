/*
 * Reply to adding default general options, returning a GeneralOptionsInformation through the
 * GetResponse base.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GeneralOption
{
    public class AddDefaultGeneralOptionResponse : GetResponse<GeneralOptionsInformation>
    {
    }
}
