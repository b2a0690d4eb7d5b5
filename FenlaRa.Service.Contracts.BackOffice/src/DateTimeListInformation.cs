using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Date Time List Information
    /// </summary>
    [DataContract]
    public class DateTimeListInformation
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public DateTimeListInformation()
        {
            // A new item holds the current moment from DateHelper.Now until a real value is set.
            DateTimeItem = DateHelper.Now();
        }

        /// <summary>
        /// DateTime Item
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateTimeItem { get; set; }
    }
}
