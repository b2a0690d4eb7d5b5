/*
 * Holds a yard's upload settings: a TransferMethod int, an export folder, an FTP host with login
 * fields, a store id, and five boolean flags.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class LeadsOnlineSetting
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        /// <summary>
        /// TransferMethod is a plain int, and no enum here limits its values.
        /// </summary>
        public int TransferMethod { get; set; }
        public string ExportFolder { get; set; }
        public string FtpHost { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string StoreId { get; set; }
        public bool IsAlabama { get; set; }
        public bool IsCityExempt { get; set; }
        public bool IsStateExempt { get; set; }
        public bool IsCommodityExempt { get; set; }
        public bool IsPriceExempt { get; set; }
    
        public virtual Yard Yard { get; set; }
    }
}
