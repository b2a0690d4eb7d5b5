/*
 * Customer search response whose members all come from SearchResponse over
 * CustomerListInformation.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchCustomersResponse : SearchResponse<CustomerListInformation>
    {
    }
}
