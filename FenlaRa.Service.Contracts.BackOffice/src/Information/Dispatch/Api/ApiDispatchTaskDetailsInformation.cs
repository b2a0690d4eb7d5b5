namespace FenlaRa.Service.Contracts.BackOffice.Information.Dispatch.Api
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Api dispatch task details in formation.
    /// </summary>
    [DataContract]
    public class ApiDispatchTaskDetailsInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiDispatchTaskDetailsInformation"/> class.
        /// </summary>
        public ApiDispatchTaskDetailsInformation()
        {
            // Each new instance gets a fresh Id, so two instances built in code never share one.
            // Assign Id explicitly when referring to an existing task.
            this.Id = Guid.NewGuid();
            this.TaskStatus = 0;
            this.Notes = string.Empty;
            this.StartingMileage = 0;
            this.EndingMileage = 0;
            // UserId starts as Guid.Empty until a user is assigned. Both mileage readings start at
            // zero.
            this.UserId = Guid.Empty;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the task status.
        /// </summary>
        /// <value>
        /// The task status.
        /// </value>
        [DataMember(IsRequired = true)]
        public int TaskStatus { get; set; }

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        /// <value>The notes.</value>
        [DataMember(IsRequired = true)]
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>The user identifier.</value>
        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        /// <summary>
        /// Gets or sets the starting mileage.
        /// </summary>
        /// <value>
        /// The starting mileage.
        /// </value>
        [DataMember(IsRequired = true)]
        public int StartingMileage { get; set; }

        /// <summary>
        /// Gets or sets the ending mileage.
        /// </summary>
        /// <value>The ending mileage.</value>
        [DataMember(IsRequired = true)]
        public int EndingMileage { get; set; }
    }
}
