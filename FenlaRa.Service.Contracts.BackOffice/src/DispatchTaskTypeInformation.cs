/*
 * Contract for one task type within a dispatch task function. It points to its parent by
 * DispatchTaskTypeFunctionId and carries an internal type code, a multiple-container flag, a
 * sequence and an expected site.
 */
using CODE.Framework.Core.Utilities;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchTaskTypeInformation
    {
        /// <summary>
        /// The parent Id starts as Guid.Empty, so the type is linked to no function until assigned.
        /// ExpectedTaskSite starts as the int of DispatchTaskTypeSiteEnumeration.None.
        /// </summary>
        public DispatchTaskTypeInformation()
        {
            Id = Guid.NewGuid();
            DispatchTaskTypeFunctionId = Guid.Empty;
            InternalTaskType = 0;
            IsMultipleContainer = false;
            Sequence = 0;
            ExpectedTaskSite = (int)FenlaRa.MiddleTier.DispatchTaskTypeSiteEnumeration.None;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; } 

        [DataMember(IsRequired = true)]
        public Guid DispatchTaskTypeFunctionId { get; set; } 

        [DataMember(IsRequired = true)]
        public  int InternalTaskType { get; set; } 

        [DataMember(IsRequired = true)]
        public  bool IsMultipleContainer { get; set; } 

        [DataMember(IsRequired = true)]
        public  int Sequence { get; set; } 

        [DataMember(IsRequired = true)]
        public int ExpectedTaskSite { get; set; }
    }
}
