/*
 * Nests ClientUpdateException in an Exceptions holder class, with the three usual constructors
 * that pass message and inner exception to Exception.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class Exceptions
    {
        public class ClientUpdateException : Exception
        {
            public ClientUpdateException() { }

            public ClientUpdateException(string message): base(message) {}

            public ClientUpdateException(string message, Exception innerException) : base(message, innerException) {}
        }
    }
}
