using System;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GeneralOption
{
    /// <summary>
    /// Request that adds default general options, optionally for one yard.
    /// </summary>
    public class AddDefaultGeneralOptionRequest : BaseRequest
    {
        //used to specify a specific Yard Id
        public Guid YardId { get; set; }
    }
}
