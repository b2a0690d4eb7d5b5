/*
 * Asks for SQL update text built from a set of table links, a column name and a value, and returns
 * that text in SqlStringWithPlaceholder. All request members are optional data members with
 * defaults set in the constructor.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink
{
    using System.Collections.Generic;
    using FenlaRa.Service.Contracts.BackOffice.Information.TableLink;

    #region Request

    public class GetTableLinkUpdateSqlRequest : BaseRequest
    {
        #region Public Constructors

        public GetTableLinkUpdateSqlRequest()
        {
            // The defaults are an empty link list, an empty column name, a null value and
            // IsValueQuoted false, so a new request names no column and no value.
            TableLinkCollection = new List<TableLinkInformation>();
            UpdateColumn = string.Empty;
            UpdateValue = null;
            IsValueQuoted = false;
        }

        #endregion Public Constructors

        #region Public Properties

        [System.Runtime.Serialization.DataMemberAttribute]
        public ICollection<TableLinkInformation> TableLinkCollection { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string UpdateColumn { get; set; }

        /// <summary>
        /// Typed as object, so any value may be assigned. Its serialized form therefore depends on
        /// the runtime type placed here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public object UpdateValue { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool IsValueQuoted { get; set; }

        #endregion Public Properties
    }

    #endregion Request

    #region Response

    public class GetTableLinkUpdateSqlResponse : BaseResponse
    {
        #region Public Constructors

        public GetTableLinkUpdateSqlResponse()
        {
            // Starts as an empty string rather than null, so a response returned without built
            // text still reads as empty.
            SqlStringWithPlaceholder = string.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [System.Runtime.Serialization.DataMemberAttribute]
        public string SqlStringWithPlaceholder { get; set; }

        #endregion Public Properties
    }

    #endregion Response
}
