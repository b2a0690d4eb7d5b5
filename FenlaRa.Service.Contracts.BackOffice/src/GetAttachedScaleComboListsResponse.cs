/*
 * Response contract holding lists of scale makes, character types, manual weight values and used
 * scale numbers, plus a single used scale number.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetAttachedScaleComboListsResponse : BaseResponse
    {
        public GetAttachedScaleComboListsResponse()
        {
            // Every list starts empty and UsedScaleNumber at zero, so a response built here
            // carries no null lists unless a caller replaces them.
            this.ScaleMake = new List<ScaleMakeTypeListInformation>();
            this.CharDisplayList = new List<CharacterTypeListInformation>();
            this.ManualWeightList = new List<UserDefinedListValueQuickInformation>();
            this.UsedScaleNumberList = new List<int>();
            this.UsedScaleNumber = 0;
        }

        [DataMember(IsRequired = true)]
        public List<ScaleMakeTypeListInformation> ScaleMake { get; set; }
        [DataMember(IsRequired = true)]
        public List<CharacterTypeListInformation> CharDisplayList { get; set; }
        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> ManualWeightList { get; set; }
        [DataMember(IsRequired = true)]
        public List<int> UsedScaleNumberList { get; set; }
        /// <summary>
        /// A plain int, so it cannot be null and stays zero if never set.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UsedScaleNumber { get; set; }
    }
}
