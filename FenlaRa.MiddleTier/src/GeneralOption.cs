/*
 * Holds per-yard options: the report logo and its flags, the inventory period and method, loyalty
 * reward settings, image-server connection and path settings, accounting and time-zone choices,
 * and the default-yard links. Currency and language are required ids, while the loyalty tier is
 * nullable.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public partial class GeneralOption
    {
        public GeneralOption()
        {
            this.DefaultYardGeneralOptionsXLinks = new HashSet<DefaultYardGeneralOptionsXLink>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public bool UseLogoOnReports { get; set; }
        public bool NtepEnforce { get; set; }
        public bool InventoryUpdate { get; set; }
        public bool AllowDecimal { get; set; }
        public bool ComputeLoyaltyRewards { get; set; }
        /// <summary>
        /// Raw image bytes; as an array this can be null, so a yard without a logo can leave it
        /// unset.
        /// </summary>
        public byte[] LogoImage { get; set; }
        public System.DateTime LastModifiedDate { get; set; }
        /// <summary>
        /// Address and port are kept as separate fields, with one pair for an internal endpoint and
        /// one for an external endpoint.
        /// </summary>
        public string JpeggerInternalIpAddress { get; set; }
        public int JpeggerInternalIpPort { get; set; }
        public string JpeggerExternalIpAddress { get; set; }
        public int JpeggerExternalIpPort { get; set; }
        public bool UseExternalJpeggerViewer { get; set; }
        public string JpeggerDatabaseName { get; set; }
        public bool JpeggerUseLocationCode { get; set; }
        public string JpeggerLocationCode { get; set; }
        public bool JpeggerSaveIdImageOnTicketClose { get; set; }
        public string JpeggerThumbnailImagesPath { get; set; }
        public string JpeggerLicenseImagesPath { get; set; }
        public int JpeggerTimeOutCounter { get; set; }
        public bool JpeggerUseFetch { get; set; }
        public string JpeggerFetchLocation { get; set; }
        public System.Guid CurrencyId { get; set; }
        /// <summary>
        /// Month and year are stored as strings, not as a date, so any parsing or comparison is
        /// left to the code that reads them.
        /// </summary>
        public string CurrentInventoryMonth { get; set; }
        public bool InventoryFirstInFirstOut { get; set; }
        public int DefaultScaleWeight { get; set; }
        public string CurrentInventoryYear { get; set; }
        public System.Guid LanguageId { get; set; }
        /// <summary>
        /// Nullable, so a yard may have no loyalty tier set.
        /// </summary>
        public Nullable<int> LoyaltyTier { get; set; }
        public bool RoundLoyaltyRewards { get; set; }
        public string RulesEngineFileName { get; set; }
        public int AccountingSystemType { get; set; }
        public string ForceVoidReasons { get; set; }
        public string TimeZoneId { get; set; }
        public bool UseDefaultYards { get; set; }
        public string GeneralLedgerPath { get; set; }
    
        public virtual Currency Currency { get; set; }
        public virtual ICollection<DefaultYardGeneralOptionsXLink> DefaultYardGeneralOptionsXLinks { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual Language Language { get; set; }
    }
}
