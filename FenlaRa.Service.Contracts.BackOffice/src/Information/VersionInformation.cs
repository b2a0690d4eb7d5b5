/*
 * Carries an Id, name, description and integer sequence as a data contract whose members are all
 * required on deserialization, with the constructor giving Guid.Empty, empty strings and 0 so a
 * new instance holds no nulls.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class VersionInformation
    {
        #region Constructor
        public VersionInformation()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            Sequence = 0;
        }
        #endregion

        #region Properties
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public string Name { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        #endregion
    }
}
