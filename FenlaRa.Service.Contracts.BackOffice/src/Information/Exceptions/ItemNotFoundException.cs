using System;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Exceptions
{
    /// <summary>
    /// Derives from Exception directly, so catching FenlaRaServiceException does not catch this.
    /// </summary>
    public class ItemNotFoundException : Exception
    {
        public ItemNotFoundException()
        {
        }

        public ItemNotFoundException(string msg):base(msg)
        {
        }

        public ItemNotFoundException(string msg, System.Exception inner):base(msg, inner)
        {
        }
    }
}
