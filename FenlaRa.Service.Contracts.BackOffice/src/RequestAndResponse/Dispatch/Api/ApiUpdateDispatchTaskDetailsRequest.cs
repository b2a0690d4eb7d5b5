/*
 * Carries changes to one dispatch task: its Id, the acting UserId, Notes, starting and ending
 * mileage, and a status held as a plain int. The class does not derive from BaseRequest, so it has
 * only these six members. The constructor sets each one to empty or zero.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api
{
    [DataContract]
    public class ApiUpdateDispatchTaskDetailsRequest
    {
        public ApiUpdateDispatchTaskDetailsRequest()
        {
            this.Id = Guid.Empty;
            this.UserId = Guid.Empty;
            this.Notes = string.Empty;
            this.StartingMileage = 0;
            this.EndingMileage = 0;
            this.TaskStatus = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired = true)]
        public string Notes { get; set; }

        /// <summary>
        /// Mileages are whole numbers that start at 0, so an ending mileage that was never set
        /// cannot be told apart from a real zero.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int StartingMileage { get; set; }

        [DataMember(IsRequired = true)]
        public int EndingMileage { get; set; }

        [DataMember(IsRequired = true)]
        public int TaskStatus { get; set; }
    }
}
