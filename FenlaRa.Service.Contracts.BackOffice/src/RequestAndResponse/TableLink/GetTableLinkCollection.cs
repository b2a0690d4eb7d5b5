/*
 * Requests table links filtered by three strings, BaseTable, BaseColumn and ToTable, and returns
 * them as a list of TableLinkInformation. All four members are required data members, and each
 * starts non-null.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.TableLink;

    public class GetTableLinkCollectionRequest : BaseRequest
    {
        #region Public Constructors

        public GetTableLinkCollectionRequest()
        {
            // All three filters start as empty strings rather than null. As required members, they
            // are sent even when empty.
            BaseTable = string.Empty;
            BaseColumn = string.Empty;
            ToTable = string.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public string BaseTable { get; set; }

        [DataMember(IsRequired = true)]
        public string BaseColumn { get; set; }

        [DataMember(IsRequired = true)]
        public string ToTable { get; set; }

        #endregion Public Properties
    }

    public class GetTableLinkCollectionResponse : BaseResponse
    {
        #region Public Constructors

        public GetTableLinkCollectionResponse()
        {
            // A List<T> behind an ICollection, empty at first, so zero matching links reads as an
            // empty collection rather than null.
            TableLinkCollection = new List<TableLinkInformation>();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public ICollection<TableLinkInformation> TableLinkCollection { get; set; }

        #endregion Public Properties
    }
}
