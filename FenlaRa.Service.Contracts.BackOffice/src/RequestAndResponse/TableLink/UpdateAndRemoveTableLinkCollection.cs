/*
 * Carries the same BaseTable, BaseColumn and ToTable trio as GetTableLinkCollectionRequest,
 * together with a list of TableLinkInformation, all as required data members. The response
 * declares nothing beyond BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.TableLink;

    public class UpdateAndRemoveTableLinkCollectionRequest : BaseRequest
    {
        #region Public Constructors

        public UpdateAndRemoveTableLinkCollectionRequest()
        {
            // Strings start empty and the list starts empty, so every member is non-null on a
            // freshly built request, and an unfilled request carries zero links.
            BaseTable = string.Empty;
            BaseColumn = string.Empty;
            ToTable = string.Empty;
            TableLinkCollection = new List<TableLinkInformation>();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public string BaseTable { get; set; }

        [DataMember(IsRequired = true)]
        public string BaseColumn { get; set; }

        [DataMember(IsRequired = true)]
        public string ToTable { get; set; }

        [DataMember(IsRequired = true)]
        public ICollection<TableLinkInformation> TableLinkCollection { get; set; }

        #endregion Public Properties
    }

    public class UpdateAndRemoveTableLinkCollectionResponse : BaseResponse
    {
        #region Public Constructors

        public UpdateAndRemoveTableLinkCollectionResponse()
        {
        }

        #endregion Public Constructors
    }
}
