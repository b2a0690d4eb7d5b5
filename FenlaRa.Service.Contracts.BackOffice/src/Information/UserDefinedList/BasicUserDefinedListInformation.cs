/*
 * Data contract for a user-defined list's id and CodeMast, which start as Guid.Empty and an empty
 * string; neither member is marked required.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.UserDefinedList
{
    [DataContract]
    public class BasicUserDefinedListInformation
    {
        public BasicUserDefinedListInformation()
        {
            Id = Guid.Empty;
            CodeMast = string.Empty;
        }

        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public string CodeMast { get; set; }
    }
}
