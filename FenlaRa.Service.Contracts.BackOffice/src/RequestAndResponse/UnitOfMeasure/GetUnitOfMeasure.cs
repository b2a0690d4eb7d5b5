/*
 * Requests one unit of measure and returns it through GetResponse<UnitOfMeasureInformation>. The
 * request carries both a Guid Id and a string Code alongside the IsById flag, and this class does
 * not enforce which of them is filled.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UnitOfMeasure
{
    using System;
    using FenlaRa.Service.Contracts.BackOffice.Information.UnitOfMeasure;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    #region Request

    public class GetUnitOfMeasureRequest : BaseRequest
    {
        #region Public Constructors

        public GetUnitOfMeasureRequest()
        {
            // The defaults are IsById false, Id Guid.Empty and Code as an empty string, so a new
            // request has neither key filled.
            IsById = false;
            Id = Guid.Empty;
            Code = string.Empty;
        }

        #endregion Public Constructors

        #region Public Properties

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool IsById { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid Id { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Code { get; set; }

        #endregion Public Properties
    }

    #endregion Request

    #region Response

    public class GetUnitOfMeasureResponse : GetResponse<UnitOfMeasureInformation>
    {
        #region Public Constructors

        public GetUnitOfMeasureResponse()
        {
        }

        #endregion Public Constructors
    }

    #endregion Response
}
