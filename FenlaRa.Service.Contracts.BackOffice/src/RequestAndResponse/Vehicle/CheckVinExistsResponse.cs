/*
 * Returns whether a VIN exists as one required bool, with no request type declared alongside it.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle
{
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts;

    public class CheckVinExistsResponse : BaseResponse
    {
        #region Public Constructors

        public CheckVinExistsResponse()
        {
            // False by default, so a response built without an answer reports that the VIN does
            // not exist.
            VinExists = false;
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(IsRequired = true)]
        public bool VinExists { get; set; }

        #endregion Public Properties
    }
}
