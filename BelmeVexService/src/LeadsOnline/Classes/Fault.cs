using System;

namespace BelmeVexService.LeadsOnline.Classes
{
    /// <summary>
    /// SOAP fault details; all fields are empty unless a fault was parsed or the call threw.
    /// </summary>
    public class Fault
    {
        public Fault()
        {
            // Empty defaults mean an empty faultcode says no fault was reported by the service.
            this.faultcode = String.Empty;
            this.faultstring = String.Empty;
            this.detail = String.Empty;
        }

        /// <summary>
        /// The error code that coincides with a detail message for an invalid API call. The error code can be delivered either as an integer or literal string.
        /// </summary>
        public string faultcode { get; set; }

        /// <summary>
        /// A literal string that corresponds to an error code. A faultstring will explain why the API call was invalid.
        /// </summary>
        public string faultstring { get; set; }

        /// <summary>
        /// The detail attribute of the fault element.
        /// 
        /// faultcode 0 : Server error.
        /// faultcode 1 : Internal error.
        /// faultcode 2 : Request submitted does not refer to a login credential that is on file in our system.
        /// faultcode 3 : Login credentials valid but request sent does not correspond to the correct (StoreFrontEdition)LeadsOnline Site.
        ///               When we assigned login credentials to the store, we set it up for a specific StoreFrontEdition. The system also stores a list of sites to which that login has access.
        ///               Another site may exist with the same Store ID within that setup, but the specific store just does not have access.
        /// faultcode 4 : Login credentials valid but the store does not have access to the LawEnforcementEditionID set up in our system.
        /// faultcode 7 : Store is valid and site has Do Not Buy but that store does not have Pawn Transaction Reporting capability.
        /// faultcode 11: Site does not have Do Not Buy at all.
        /// faultcode 12: The ID variable is mandatory. At least one key value must be passed to invoke the Do Not Buy API.
        /// faultcode 13: If name is submitted, a birth date must also be submitted.
        /// faultcode 14: If birth date is submitted, the name must also be submitted.
        /// </summary>
        public string detail { get; set; }
    }
}
