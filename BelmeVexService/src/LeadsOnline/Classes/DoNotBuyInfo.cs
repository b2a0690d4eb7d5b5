using System;
using System.Linq;

namespace BelmeVexService.LeadsOnline.Classes
{
    /// <summary>
    /// One LeadsOnline do-not-buy entry parsed from the SOAP response.
    /// </summary>
    public class DoNotBuyInfo
    {
        public DoNotBuyInfo()
        {
            // All fields start empty; the parser also uses empty for missing elements, so none are
            // ever null.
            this.agency = String.Empty;
            this.ID = String.Empty;
            this.state = String.Empty;
            this.name = String.Empty;
            this.dob = String.Empty;
            this.contactName = String.Empty;
            this.contactNumber = String.Empty;
        }

        /// <summary>
        /// A descriptor of the law enforcement agency that provided the Do Not Buy entry.
        /// </summary>
        public string agency { get; set; }

        /// <summary>
        /// The identification number of a pawned item or an item that has been sold to a pawn shop, second-hand retailer, or any other establishment that accepts personal property.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// The U.S. state featuring the location of the pawned or sold item. Pawn shops and similar businesses are required to be licensed in the state where they operate.
        /// </summary>
        public string state { get; set; }

        /// <summary>
        /// The name or alias (if any) listed in the Do Not Buy note, which typically matches the name of the Seller in your Pawn Transaction Reporting records.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// The date of birth of the Seller listed in a Do Not Buy note.
        /// </summary>
        public string dob { get; set; }

        /// <summary>
        /// The name of the law enforcement personnel responsible for a  Do Not Buy entry from a participating law enforcement agency.
        /// </summary>
        public string contactName { get; set; }

        /// <summary>
        /// The phone number of the law enforcement personnel featuring a Do Not Buy entry.
        /// </summary>
        public string contactNumber { get; set; }

        public override string ToString()
        {
            // Fields print in a fixed display order that differs from declaration order.
            return String.Format("ID: {0}\nName: {1}\nState: {2}\nDate of Birth: {3}\nAgency: {4}\nContact Name: {5}\nContact Number: {6}", ID, name, state, dob, agency, contactName, contactNumber);
        }
    }
}
