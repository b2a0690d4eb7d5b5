/*
 * Records one logged error: the computer name and import source it came from, when it happened,
 * its message, and whether it has been cleared. The members are public fields rather than
 * properties, and DataContractSerializer accepts DataMember on either. Id starts as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class ErrorLogInformation
    {
        public ErrorLogInformation()
        {
            Id = Guid.Empty;
            ComputerName = string.Empty;
            ImportSource = string.Empty;
            ErrorDate = DateHelper.Now();
            ErrorMessage = string.Empty;
            IsCleared = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id;
        [DataMember(IsRequired = true)]
        public string ComputerName;
        [DataMember(IsRequired = true)]
        public string ImportSource;
        [DataMember(IsRequired = true)]
        public DateTime ErrorDate;
        [DataMember(IsRequired = true)]
        public string ErrorMessage;
        [DataMember(IsRequired = true)]
        public bool IsCleared;
    }
}
