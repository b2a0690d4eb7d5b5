/*
 * Describes a printer by name, server and PrinterState, with creation and modification times, and
 * turns into text as its name.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class PrinterInformation
    {
        public PrinterInformation()
        {
            Id = Guid.Empty;
            Name = String.Empty;
            Server = String.Empty;
            State = PrinterState.Idle;
            DateCreated = DateHelper.Now();
            // DateModified is nullable, yet the constructor gives it a value from
            // DateHelper.Now(), so a default instance never has it null.
            DateModified = DateHelper.Now();
        }

        #region Properties...

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Server { get; set; }

        [DataMember(IsRequired = true)]
        public PrinterState State { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateModified { get; set; }
        #endregion

        /// <summary>
        /// Returns only Name, so anything that formats the printer as text shows its name. A
        /// default instance yields an empty string.
        /// </summary>
        public override string ToString()
        {
            return (Name);
        }
    }
}
