/*
 * Current inventory month and year, both held as strings; the constructor sets each to an empty
 * string, so neither is null on an object built in code.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class YardInventoryMonthQuickInformation
    {
        public YardInventoryMonthQuickInformation()
        {
            CurrentInventoryMonth = string.Empty;
            CurrentInventoryYear = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string CurrentInventoryMonth { get; set; }

        [DataMember(IsRequired = true)]
        public string CurrentInventoryYear { get; set; }
    }
}
