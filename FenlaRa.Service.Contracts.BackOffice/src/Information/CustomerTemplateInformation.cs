/*
 * Describes a customer template: its id, the customer type it applies to by id and name, who last
 * changed it and when, and the default field settings it owns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class CustomerTemplateInformation
    {
        public CustomerTemplateInformation()
        {
            this.Id = Guid.NewGuid();
            this.CustomerTypeUdlvId = Guid.Empty;
            this.CustomerType = String.Empty;
            // DateModified is stamped with DateHelper.Now() at construction; ModifiedByUser stays
            // null until a user id is assigned.
            this.DateModified = DateHelper.Now();
            this.ModifiedByUser = null;
            // FieldSettings starts as an empty list, so callers can add to it at once.
            this.FieldSettings = new List<CustomerDefaultFieldSettingInformation>();
        }
    
        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired=true)]
        public Guid CustomerTypeUdlvId { get; set; }

        [DataMember(IsRequired=true)]
        public DateTime DateModified { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? ModifiedByUser { get; set; }

        [DataMember(IsRequired=true)]
        public List<CustomerDefaultFieldSettingInformation> FieldSettings { get; set; }

        [DataMember(IsRequired=true)]
        public string CustomerType { get; set; }
    }
}
