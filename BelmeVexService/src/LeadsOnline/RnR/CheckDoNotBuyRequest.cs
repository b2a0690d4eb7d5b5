using System;

namespace BelmeVexService.LeadsOnline.RnR
{
    /// <summary>
    /// LeadsOnline do-not-buy request; login values come from the base class.
    /// </summary>
    public class CheckDoNotBuyRequest : LeadsOnlineBelmeVexServiceBaseRequest
    {
        /// <summary>
        /// The identification number of the item(s) being pawned or sold to a pawn shop, second-hand retailer, or other establishment that accepts personal property. The value of this element may be left blank.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The name used by an individual involved in a pawn transaction.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The date of birth of an individual involved in a transaction.
        /// </summary>
        public string BirthDate { get; set; }

        /// <summary>
        /// Empty defaults keep every value non-null for escaping, which fills blank XML elements.
        /// Per the fault list, name and birth date must be sent together.
        /// </summary>
        public CheckDoNotBuyRequest()
        {
            Id = String.Empty;
            Name = String.Empty;
            BirthDate = String.Empty;
        }
    }
}
