/*
 * Holds a stream and an exception together for one response.
 */
using System;
using System.IO;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class RestResponse
    {
        public Stream Stream { get; set; }
        public Exception Exception { get; set; }
    }
}
