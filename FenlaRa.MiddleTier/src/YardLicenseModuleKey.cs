/*
 * Holds one module key and its integer type, tied by YardLicenseId to its owning license.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class YardLicenseModuleKey
    {
        public System.Guid Id { get; set; }
        public System.Guid YardLicenseId { get; set; }
        public string ModuleKey { get; set; }
        public int ModuleType { get; set; }
    
        public virtual YardLicense YardLicense { get; set; }
    }
}
