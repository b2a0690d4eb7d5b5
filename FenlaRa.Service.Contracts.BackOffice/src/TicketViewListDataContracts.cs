using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A data contract used to load the ticket view list
    /// </summary>
    [DataContract]
    public class TicketViewListDataInformation
    {
        /// <summary>
        /// Constructors this instance.
        /// </summary>
        public TicketViewListDataInformation()
        {
            // ViewFields and SortFields start as empty lists rather than null; an empty SortFields
            // means no extra ordering is requested.
            ViewFields = new List<string>();
            // Unlike the saved ticket view settings, this request defaults to all dates, not the
            // current date only.
            CurrentDateOnly = false;
            SortFields = new List<SortFieldInformation>();
        }

        #region Properties Set

        /// <summary>
        /// Gets or sets a list of our fields name for our ticket view columns
        /// </summary>
        /// <value>The view fields.</value>
        [DataMember(IsRequired = true)]
        public List<string> ViewFields { get; set; }

        ///<summary>Gets or sets a CurrentDateOnly value</summary>
        [DataMember(IsRequired = true)]
        public bool CurrentDateOnly { get; set; }

        ///<summary>Gets or sets a list of fields that want to sort. Those fields should exit in Ticket View columns.</summary>
        [DataMember(IsRequired = true)]
        public List<SortFieldInformation> SortFields { get; set; }
        #endregion
    }

    /// <summary>
    /// A data contract used to pass a sort field
    /// </summary>
    [DataContract]
    public class SortFieldInformation
    {
        /// <summary>
        /// Constructors this instance.
        /// </summary>
        public SortFieldInformation()
        {
            // Each FieldName should name a column listed in ViewFields.
            FieldName = string.Empty;
            // New sort fields default to descending order, the reverse of the usual ascending
            // default.
            SortDirection = SortOrderType.Descending;
            // Sequence ranks this field among the others when several sort fields apply.
            Sequence = FenlaRa.Service.Contracts.ServiceConstants.Zero;
        }

        ///<summary>Gets or sets a FieldName value</summary>
        [DataMember(IsRequired = true)]
        public string FieldName { get; set; }
        ///<summary>Gets or sets a SortDirection value</summary>
        [DataMember(IsRequired = true)]
        public SortOrderType SortDirection { get; set; }
        ///<summary>Gets or sets a Sequence value</summary>
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
    }
}
