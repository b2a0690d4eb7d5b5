#pragma warning disable 1591

using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Every member is IsRequired, so a message missing any setting fails to deserialize.
    /// DataContractSerializer skips this constructor, so the defaults here apply only to instances
    /// created in code.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class GeneralOptionsInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralOptionsInformation"/> class.
        /// </summary>
        public GeneralOptionsInformation()
        {
            // Each settings object gets a fresh identity. DefaultCustomerIdId, YardId, CurrencyId
            // and LanguageId use Guid.Empty to mean "not set". DefaultUomId is not assigned here
            // and also starts as Guid.Empty.
            Id = Guid.NewGuid();
            DefaultCustomerIdId = Guid.Empty;
            YardId = Guid.Empty;
            // Null means no loyalty tier is configured, which is distinct from tier zero.
            LoyaltyTier = null;
            UseLogoOnReports = false;
            NtepEnforce = false;
            InventoryUpdate = false;
            AllowDecimal = false;
            ComputeLoyaltyRewards = false;
            // Stays null when no logo is stored, even if UseLogoOnReports is later turned on.
            LogoImage = null;
            // DateHelper supplies the timestamp. It reflects construction time, not when the
            // settings were last saved.
            LastModifiedDate = DateHelper.Now();
            // The image database name is the only non-empty string default. Code relying on a
            // database name gets this value unless it is overridden.
            JpeggerDatabaseName = "Jpegger";
            JpeggerInternalIpAddress = string.Empty;
            // Port zero means no port is configured for either the internal or the external image
            // address.
            JpeggerInternalIpPort = 0;
            JpeggerExternalIpAddress = string.Empty;
            JpeggerExternalIpPort = 0;
            UseExternalJpeggerViewer = false;
            JpeggerUseLocationCode = false;
            JpeggerLocationCode = string.Empty;
            JpeggerSaveIdImageOnTicketClose = false;
            JpeggerThumbnailImagesPath = string.Empty;
            JpeggerLicenseImagesPath = string.Empty;
            // A counter of zero is the starting value. How it limits waiting depends on the code
            // that reads it.
            JpeggerTimeOutCounter = 0;
            JpeggerUseFetch = false;
            JpeggerFetchLocation = string.Empty;
            // All signature capture options start off. The camera and path strings are empty until
            // set.
            MobileSignatureEnabled = false;
            MobileSignatureAtClose = false;
            MobileSignatureAtPay = false;
            MobileSignatureCamera = string.Empty;
            MobileSignaturePath = string.Empty;
            CurrencyId = Guid.Empty;
            LanguageId = Guid.Empty;
            // The inventory month and year are strings and start empty, so they are not valid
            // dates until filled in.
            CurrentInventoryMonth = string.Empty;
            CurrentInventoryYear = string.Empty;
            InventoryFirstInFirstOut = false;
            // Zero is the starting default scale weight. The property is an int, so fractional
            // weights cannot be stored here.
            DefaultScaleWeight = 0;
            RoundLoyaltyRewards = false;
            RulesEngineFileName = string.Empty;
            // Zero is the starting accounting system type. The property is a plain int, not an
            // enum.
            AccountingSystemType = 0;
            // The default is a string of ten characters, all zero, one per position. Code reading
            // it by index needs at least ten characters to be present.
            ForceVoidReasons = "0000000000";
            // Empty until set, so it names no time zone by default.
            TimeZoneId = string.Empty;
            UseDefaultYards = false;
            // Starts as an empty list so ids can be added directly. UseDefaultYards decides
            // whether the list is used.
            DefaultYards = new List<Guid>();
            GeneralLedgerPath = string.Empty;
        }

        #region SimpleProperties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the default customer id id.
        /// </summary>
        /// <value>The default customer id id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid DefaultCustomerIdId { get; set; }

        /// <summary>
        /// Gets or sets the loyalty tier.
        /// </summary>
        /// <value>The loyalty tier.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int? LoyaltyTier { get; set; }

        /// <summary>
        /// Gets or sets the yard id.
        /// </summary>
        /// <value>The yard id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use logo on reports].
        /// </summary>
        /// <value><c>true</c> if [use logo on reports]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool UseLogoOnReports { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [NTEP enforce].
        /// </summary>
        /// <value><c>true</c> if [NTEP enforce]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool NtepEnforce { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [inventory update].
        /// </summary>
        /// <value><c>true</c> if [inventory update]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool InventoryUpdate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow decimal].
        /// </summary>
        /// <value><c>true</c> if [allow decimal]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool AllowDecimal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [compute loyalty rewards].
        /// </summary>
        /// <value><c>true</c> if [compute loyalty rewards]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool ComputeLoyaltyRewards { get; set; }

        /// <summary>
        /// Gets or sets the logo image.
        /// </summary>
        /// <value>The logo image.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public byte[] LogoImage { get; set; }

        /// <summary>
        /// Gets or sets the last modified date.
        /// </summary>
        /// <value>The last modified date.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// Gets or sets the jpegger internal ip address.
        /// </summary>
        /// <value>The jpegger internal ip address.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string JpeggerInternalIpAddress { get; set; }

        /// <summary>
        /// Gets or sets the jpegger internal ip port.
        /// </summary>
        /// <value>The jpegger internal ip port.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int JpeggerInternalIpPort { get; set; }

        /// <summary>
        /// Gets or sets the jpegger external ip address.
        /// </summary>
        /// <value>The jpegger external ip address.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string JpeggerExternalIpAddress { get; set; }

        /// <summary>
        /// Gets or sets the jpegger external ip port.
        /// </summary>
        /// <value>The jpegger external ip port.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int JpeggerExternalIpPort { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [jpegger use location code].
        /// </summary>
        /// <value><c>true</c> if [jpegger use location code]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool JpeggerUseLocationCode { get; set; }

        /// <summary>
        /// Gets or sets the jpegger location code.
        /// </summary>
        /// <value>The jpegger location code.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string JpeggerLocationCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [jpegger save id image on ticket close].
        /// </summary>
        /// <value><c>true</c> if [jpegger save id image on ticket close]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool JpeggerSaveIdImageOnTicketClose { get; set; }

        /// <summary>
        /// Gets or sets the jpegger thumbnail images path.
        /// </summary>
        /// <value>The jpegger thumbnail images path.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string JpeggerThumbnailImagesPath { get; set; }

        /// <summary>
        /// Gets or sets the jpegger license images path.
        /// </summary>
        /// <value>The jpegger license images path.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string JpeggerLicenseImagesPath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [mobile signature enabled].
        /// </summary>
        /// <value><c>true</c> if [mobile signature enabled]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool MobileSignatureEnabled { get; set; }

        /// <summary>
        /// Gets or sets the mobile signature camera.
        /// </summary>
        /// <value>The mobile signature camera.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string MobileSignatureCamera { get; set; }

        /// <summary>
        /// Gets or sets the mobile signature path.
        /// </summary>
        /// <value>The mobile signature path.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string MobileSignaturePath { get; set; }

        /// <summary>
        /// Gets or sets the jpegger time out counter.
        /// </summary>
        /// <value>The jpegger time out counter.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int JpeggerTimeOutCounter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [mobile signature at close].
        /// </summary>
        /// <value><c>true</c> if [mobile signature at close]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool MobileSignatureAtClose { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [mobile signature at pay].
        /// </summary>
        /// <value><c>true</c> if [mobile signature at pay]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool MobileSignatureAtPay { get; set; }

        /// <summary>
        /// Gets or sets the currency id.
        /// </summary>
        /// <value>The currency id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets the current inventory month.
        /// </summary>
        /// <value>The current inventory month.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string CurrentInventoryMonth { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [inventory first in first out].
        /// </summary>
        /// <value><c>true</c> if [inventory first in first out]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool InventoryFirstInFirstOut { get; set; }

        /// <summary>
        /// Gets or sets the default scale weight.
        /// </summary>
        /// <value>The default scale weight.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int DefaultScaleWeight { get; set; }

        /// <summary>
        /// Gets or sets the default uom id.
        /// </summary>
        /// <value>The default uom id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid DefaultUomId { get; set; }

        /// <summary>
        /// Gets or sets the current inventory year.
        /// </summary>
        /// <value>The current inventory year.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string CurrentInventoryYear { get; set; }

        /// <summary>
        /// Gets or sets the language id.
        /// </summary>
        /// <value>The language id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid LanguageId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [round loyalty rewards].
        /// </summary>
        /// <value><c>true</c> if [round loyalty rewards]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool RoundLoyaltyRewards { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use external jpegger viewer].
        /// </summary>
        /// <value><c>true</c> if [use external jpegger viewer]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool UseExternalJpeggerViewer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [jpegger use fetch].
        /// </summary>
        /// <value><c>true</c> if [jpegger use fetch]; otherwise, <c>false</c>.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool JpeggerUseFetch { get; set; }

        /// <summary>
        /// Gets or sets the jpegger fetch location.
        /// </summary>
        /// <value>The jpegger fetch location.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string JpeggerFetchLocation { get; set; }

        /// <summary>
        /// Gets or sets the name of the rules engine file.
        /// </summary>
        /// <value>The name of the rules engine file.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string RulesEngineFileName { get; set; }

        /// <summary>
        /// Gets or sets the type of the accounting system.
        /// </summary>
        /// <value>The type of the accounting system.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int AccountingSystemType { get; set; }

        /// <summary>
        /// Gets or sets the force void reasons.
        /// </summary>
        /// <value>The force void reasons.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string ForceVoidReasons { get; set; }

        /// <summary>
        /// Gets or sets the time zone id.
        /// </summary>
        /// <value>The time zone id.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string TimeZoneId { get; set; }

        /// <summary>
        /// Gets or sets the name of the jpegger database.
        /// </summary>
        /// <value>The name of the jpegger database.</value>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string JpeggerDatabaseName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use default yards].
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool UseDefaultYards { get; set; }

        /// <summary>
        /// Gets or sets the default yards.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public List<Guid> DefaultYards { get; set; }

        /// <summary>
        /// Gets or sets the general ledger path.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string GeneralLedgerPath { get; set; }

        #endregion SimpleProperties
    }
}
