namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Value and quick report information.
    /// </summary>
    [DataContract]
    public class InventoryValueQuickInformation
    {
        /// <summary>
        /// Constructs the class.
        /// </summary>
        public InventoryValueQuickInformation()
        {
            // The ids start as Guid.Empty and the name as an empty string. A row left unfilled is
            // identifiable by its empty Id.
            this.Id = Guid.Empty;
            this.YardId = Guid.Empty;
            this.InventoryName = string.Empty;
        }

        /// <summary>
        /// The inventory Id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// The inventory name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string InventoryName { get; set; }

        /// <summary>
        /// The yard Id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
