using System;
namespace FenlaRa.Service.Contracts.BackOffice.Information.Exceptions
{
    /// <summary>
    /// Exception of type FenlaRa for catching in the middle tier and for trickling into the client
    /// </summary>
    public class FenlaRaServiceException : Exception
    {
        /// <summary>
        /// Creates a FenlaRaServiceException
        /// </summary>
        public FenlaRaServiceException()
        {
        }

        /// <summary>
        /// Creates a FenlaRaServiceException
        /// </summary>
        /// <param name="msg">A message listing what the exception is about</param>
        public FenlaRaServiceException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Creates a FenlaRaServiceException
        /// </summary>
        /// <param name="msg">A message listing what the exception is about</param>
        /// <param name="inner">Inner exception to be carried with it</param>
        public FenlaRaServiceException(string msg, Exception inner):base(msg, inner)
        {
        }
    }
}
