/*
 * Response contract for a trip merge, carrying only the members it inherits from BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// No fields beyond BaseResponse.
    /// </summary>
    public class MergeTripResponse : BaseResponse
    {
        /// <summary>
        /// Only runs the base constructor, so everything a caller reads comes from BaseResponse.
        /// </summary>
        public MergeTripResponse()
            : base()
        {
            
        }
    }
}
