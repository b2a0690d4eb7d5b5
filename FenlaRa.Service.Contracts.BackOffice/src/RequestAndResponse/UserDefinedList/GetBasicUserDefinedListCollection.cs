/*
 * Parameterless request returning BasicUserDefinedListInformation records. The response list is an
 * optional data member that starts empty.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedList
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.UserDefinedList;

    public class GetBasicUserDefinedListCollectionRequest : BaseRequest
    {
        #region Public Constructors

        public GetBasicUserDefinedListCollectionRequest()
        {
        }

        #endregion Public Constructors
    }

    public class GetBasicUserDefinedListCollectionResponse : BaseResponse
    {
        #region Public Constructors

        public GetBasicUserDefinedListCollectionResponse()
        {
            // A List<T> exposed as ICollection, empty at first, so no lists reads as an empty
            // collection rather than null when built in code.
            UserDefinedListCollection = new List<BasicUserDefinedListInformation>();
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Marked DataMember without IsRequired, so a payload may omit it.
        /// </summary>
        [DataMember]
        public ICollection<BasicUserDefinedListInformation> UserDefinedListCollection { get; set; }

        #endregion Public Properties
    }
}
