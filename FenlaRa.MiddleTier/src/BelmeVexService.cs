/*
 * Entity holding one yard's settings for the BelmeVex service: login, facility registration
 * number, a service type stored as an int, a do-not-buy search switch, the endpoint URL and a
 * navigation to its Yard.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class BelmeVexService
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FacilityRegNumber { get; set; }
        public int BelmeVexServiceType { get; set; }
        public bool DoNotBuySearchEnabled { get; set; }
        public string Url { get; set; }
    
        public virtual Yard Yard { get; set; }
    }
}
