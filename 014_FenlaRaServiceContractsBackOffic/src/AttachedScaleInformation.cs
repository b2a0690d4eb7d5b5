using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class AttachedScaleInformation
    {
        public AttachedScaleInformation()
        {
            UnitsOfMeasureId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid UnitsOfMeasureId { get; set; }
    }
}
