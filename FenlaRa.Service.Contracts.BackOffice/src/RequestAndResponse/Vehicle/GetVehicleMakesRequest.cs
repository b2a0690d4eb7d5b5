#region

using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    /// <summary>
    /// Searches vehicle makes one page at a time.
    /// </summary>
    public class GetVehicleMakesRequest : BaseRequest
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="GetVehicleMakesRequest" /> class.
        /// </summary>
        public GetVehicleMakesRequest()
        {
            // An empty search term means no name filter is given.
            SearchTerm = string.Empty;
            // Page counts from zero. With the default Take of 50, page 2 would cover the 101st to
            // the 150th make.
            Page = 0;
            Take = 50;
        }

        /// <summary>
        ///     Gets or sets the search term.
        /// </summary>
        /// <value>The search term.</value>
        [DataMember(IsRequired = true)]
        public string SearchTerm { get; set; }

        /// <summary>
        ///     Gets or sets the page.
        /// </summary>
        /// <value>The page.</value>
        [DataMember(IsRequired = true)]
        public int Page { get; set; }

        /// <summary>
        ///     Gets or sets the take.
        /// </summary>
        /// <value>The take.</value>
        [DataMember(IsRequired = true)]
        public int Take { get; set; }
    }
}
