namespace FenlaRa.Service.Contracts.BackOffice.Information.Dispatch
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Dispatch location.
    /// </summary>
    [DataContract]
    public class DispatchLocationInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DispatchLocationInformation"/> class. 
        /// </summary>
        public DispatchLocationInformation()
        {
            // Every member is marked IsRequired, so deserializing input that omits any of them
            // fails. DataContractSerializer does not run this constructor, so these defaults apply
            // only to instances built in code.
            this.Id = Guid.Empty;
            this.Description = string.Empty;
            this.RelatedNumber = string.Empty;
            this.Type = string.Empty;
            // RelatedCustomerId starts null and IsCustomer false, so a new location is not tied to
            // a customer.
            this.RelatedCustomerId = null;
            this.IsCustomer = false;
            this.Address1 = string.Empty;
            this.Address2 = string.Empty;
            this.City = string.Empty;
            this.State = string.Empty;
            this.Zip = string.Empty;
            this.Country = string.Empty;
            this.FullAddress = string.Empty;
            // Latitude and Longitude are nullable but start at zero. An unset location therefore
            // reads as coordinates 0,0 rather than as missing.
            this.Latitude = Decimal.Zero;
            this.Longitude = Decimal.Zero;
            this.Company = string.Empty;
        }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the related number.
        /// </summary>
        /// <value>The related number.</value>
        [DataMember(IsRequired = true)]
        public string RelatedNumber { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [DataMember(IsRequired = true)]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this location is a customer.
        /// </summary>
        /// <value><c>true</c> if this location is a customer; otherwise, <c>false</c>.</value>
        [DataMember(IsRequired = true)]
        public bool IsCustomer { get; set; }

        /// <summary>
        /// Gets or sets the address 1.
        /// </summary>
        /// <value>The address 1.</value>
        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>The city.</value>
        [DataMember(IsRequired = true)]
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        [DataMember(IsRequired = true)]
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the zip.
        /// </summary>
        /// <value>The zip.</value>
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>The country.</value>
        [DataMember(IsRequired = true)]
        public string Country { get; set; }

        /// <summary>
        /// Gets or sets the address 2.
        /// </summary>
        /// <value>The address 2.</value>
        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }

        /// <summary>
        /// Gets or sets the full address.
        /// </summary>
        /// <value>The full address.</value>
        [DataMember(IsRequired = true)]
        public string FullAddress { get; set; }

        /// <summary>
        /// Gets or sets the related customer id.
        /// </summary>
        /// <value>The related customer id.</value>
        [DataMember(IsRequired = true)]
        public Guid? RelatedCustomerId { get; set; }

        /// <summary>
        /// Gets or sets the latitude.
        /// </summary>
        /// <value>The latitude.</value>
        [DataMember(IsRequired = true)]
        public decimal? Latitude { get; set; }

        /// <summary>
        /// Gets or sets the longitude.
        /// </summary>
        /// <value>The longitude.</value>
        [DataMember(IsRequired = true)]
        public decimal? Longitude { get; set; }

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>The company.</value>
        [DataMember(IsRequired = true)]
        public string Company { get; set; }
    }
}
