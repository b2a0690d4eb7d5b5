/*
 * Requests schema details for a list of table names and returns TableSchemaInformation records.
 * The request list is a List<string> and the response list a Collection<T>. Both are exposed as
 * ICollection and both are empty on construction.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Schema
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using FenlaRa.Service.Contracts.BackOffice.Information.Schema;

    #region Request

    public class GetSchemaRequest : BaseRequest
    {
        #region Public Constructors

        public GetSchemaRequest()
        {
            TableCollection = new List<string>();
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Not marked IsRequired, unlike most contracts in this folder, so a payload may omit it.
        /// The constructor's empty list only covers instances built in code.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public ICollection<string> TableCollection { get; set; }

        #endregion Public Properties
    }

    #endregion Request

    #region Response

    public class GetSchemaResponse : BaseResponse
    {
        #region Public Constructors

        public GetSchemaResponse()
        {
            TableSchemaCollection = new Collection<TableSchemaInformation>();
        }

        #endregion Public Constructors

        #region Public Properties

        [System.Runtime.Serialization.DataMemberAttribute]
        public ICollection<TableSchemaInformation> TableSchemaCollection { get; set; }

        #endregion Public Properties
    }

    #endregion Response
}
