/*
 * Reply listing flat-file fields, typed by closing GetCollectionResponse over
 * FlatFileFieldInformation; it adds no members of its own.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile
{
    public class GetFlatFileFieldCollectionResponse : GetCollectionResponse<FlatFileFieldInformation>
    {
    }
}
