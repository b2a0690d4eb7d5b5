/*
 * Holds the fields for one decoded vehicle identification number as strings, even numeric-looking
 * ones such as YEAR, HP and CYLINDERS. It also has a nullable int General, three lower-case text
 * fields and a Guid Id, and it has no references to other records.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class VehicleIdentificationNumberDecode
    {
        public string VIN { get; set; }
        public string YEAR { get; set; }
        public string MAKE { get; set; }
        public string MODEL { get; set; }
        public string TRIM { get; set; }
        public string STYLE { get; set; }
        public string HP { get; set; }
        public string CYLINDERS { get; set; }
        public string FUEL { get; set; }
        public Nullable<int> General { get; set; }
        public string modeltrim { get; set; }
        public string modeltrimerror { get; set; }
        public string note { get; set; }
        public System.Guid Id { get; set; }
    }
}
