/*
 * Returns four lists of UserDefinedListValueQuickInformation values: one each for genders, races,
 * hair colors and eye colors.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerComboListsForScannerResponse : BaseResponse
    {
        public GetCustomerComboListsForScannerResponse()
            : base()
        {
            // All four lists are created empty here, in a different order from the property
            // declarations. The order has no effect because each list is independent, and no list
            // is null on a new response.
            Genders     = new List<UserDefinedListValueQuickInformation>();
            Races       = new List<UserDefinedListValueQuickInformation>();
            HairColors  = new List<UserDefinedListValueQuickInformation>();
            EyeColors   = new List<UserDefinedListValueQuickInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> EyeColors { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> Genders { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> HairColors { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> Races { get; set; }
    }
}
