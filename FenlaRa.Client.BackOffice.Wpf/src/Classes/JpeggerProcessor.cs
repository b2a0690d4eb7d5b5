/*
 * Sends one text message to the Jpegger server over a TcpClient and reads the reply until a
 * terminator byte or sequence. Overloads without a client open a new connection to the yard's
 * current Jpegger address from YardOptions. Every exchange closes the client afterwards unless
 * keepClientAlive is set, in which case the caller owns the connection and must close it.
 */
using System.Net.Sockets;
using FenlaRa.Client.Helpers;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Talks to the Jpegger server over TCP at the yard's current Jpegger address. A reply ends
    /// with a carriage return, or a line feed for the line-feed calls.
    /// </summary>
    public class JpeggerProcessor : IJpeggerProcessor
    {
        /// <summary>
        /// Read timeout handed to StreamHelper for every string exchange.
        /// </summary>
        private const int ReplyTimeout = 3000;

        public TcpClient GetClient()
        {
            return new TcpClient(YardOptions.JpeggerIpAddress, YardOptions.JpeggerIpPort);
        }

        public string GetStringWithLineFeedEnding(string message)
        {
            return GetStringWithLineFeedEnding(GetClient(), message);
        }

        public string GetStringWithLineFeedEnding(TcpClient client, string message, bool keepClientAlive = false)
        {
            return Exchange(client, message, keepClientAlive, new[] { (byte)10 });
        }

        public string GetString(string message)
        {
            return GetString(GetClient(), message);
        }

        public string GetString(TcpClient client, string message, bool keepClientAlive = false)
        {
            return Exchange(client, message, keepClientAlive, new[] { (byte)13 });
        }

        public string GetStringForImage(string message)
        {
            return GetStringForImage(GetClient(), message);
        }

        public string GetStringForImage(TcpClient client, string message, bool keepClientAlive = false)
        {
            // Uses the same terminator and timeout as GetString, so both behave the same here.
            return Exchange(client, message, keepClientAlive, new[] { (byte)13 });
        }

        public byte[] GetBytes(string message)
        {
            // Reads until the given two-byte terminator, using the default timeout and no expected
            // length.
            return GetBytes(GetClient(), message, new byte[] { 0xFF, 0xD9 });
        }

        public byte[] GetBytes(TcpClient client, string message, byte[] terminatorSequence, bool keepClientAlive = false, int timeout = 1000, bool hasExpectedLength = false, long expectedLength = 0)
        {
            try
            {
                var stream = client.GetStream();
                StreamHelper.WriteToStream(stream, message);
                return stream.ToByteArray(terminatorSequence, timeout, hasExpectedLength, expectedLength);
            }
            finally
            {
                // Runs even when the write or read throws, so a failed exchange still releases the
                // connection unless the caller asked to keep it.
                if (!keepClientAlive) client.Close();
            }
        }

        /// <summary>
        /// Shared by every string method; only the terminator differs between them.
        /// </summary>
        private static string Exchange(TcpClient client, string message, bool keepClientAlive, byte[] terminator)
        {
            try
            {
                var stream = client.GetStream();
                StreamHelper.WriteToStream(stream, message);
                return StreamHelper.ReadIntoString(stream, terminator, ReplyTimeout);
            }
            finally
            {
                if (!keepClientAlive) client.Close();
            }
        }
    }
}
