/*
 * Holds the decoded make, model and style as text; the constructor sets all three to empty
 * strings, so none is null on an object built in code.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class VehicleIdentificationNumberDecodedTextInformation
    {
        public VehicleIdentificationNumberDecodedTextInformation()
        {
            Make = string.Empty;
            Model = string.Empty;
            Style = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string Make { get; set; }

        [DataMember(IsRequired = true)]
        public string Model { get; set; }

        [DataMember(IsRequired = true)]
        public string Style { get; set; }
    }
}
