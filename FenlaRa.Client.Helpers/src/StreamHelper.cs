/*
 * Byte-level stream helpers. ReadFullStream copies a whole seekable stream into an array, and
 * WriteToStream sends ASCII text. The NetworkStream readers poll for data until a terminator byte
 * sequence arrives or a timeout passes, then return what was received without the terminator.
 * ReadIntoString turns that into a string by mapping each byte to the char with the same code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace FenlaRa.Client.Helpers
{
    public static class StreamHelper
    {
        /// <summary>
        /// Reads the specified stream into memory.
        /// </summary>
        /// <param name="input">The input.</param>
        public static byte[] ReadFullStream(Stream input)
        {
            // A stream that can't be read gives an empty array rather than an exception.
            if (!input.CanRead)
            {
                return new byte[0];
            }

            var buffer = new byte[16 * 1024];
            // Rewinds first, so the result holds the whole stream whatever its current position.
            // This requires a seekable stream.
            input.Seek(0, SeekOrigin.Begin);

            using (var ms = new MemoryStream())
            {
                int read;

                // Read returns 0 only at end of stream, which ends the copy.
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                return ms.ToArray();
            }
        }

        public static void WriteToStream(Stream stream, string message)
        {
            // A stream that can't be written to throws instead of writing nothing.
            if (!stream.CanWrite)
            {
                throw new Exception("Unable to write to stream.");
            }

            // ASCII encoding replaces every character outside 0–127 with '?'.
            var bytes = new ASCIIEncoding().GetBytes(message);
            stream.Write(bytes, 0, bytes.Length);
        }

        public static string ReadIntoString(NetworkStream stream, int timeout = 3000)
        {
            // The default terminator is a single carriage return (byte 13).
            return ReadIntoString(stream, new[] { (byte)13 }, timeout);
        }

        public static string ReadIntoString(NetworkStream stream, byte[] terminatorSequence, int timeout = 3000)
        {
            var result = stream.ToByteArray(terminatorSequence, timeout);

            var stringResult = new StringBuilder();

            foreach (var a in result)
            {
                // Each byte becomes the char with the same numeric code, so multi-byte UTF-8 text
                // is not decoded.
                var c = Convert.ToChar(a);
                stringResult.Append(c.ToString(CultureInfo.InvariantCulture));
            }


            return stringResult.ToString();
        }

        public static byte[] ToByteArray(this NetworkStream stream, byte[] terminatorSequence, int timeout = 3000, bool hasExpectedLength = false, long expectedLength = 0)
        {
            // Only affects a blocking Read. Here, Read is called only when DataAvailable is true,
            // and the overall limit is the tick-count check in the loop condition.
            stream.ReadTimeout = timeout;
            var start = Environment.TickCount;
            var readBuffer = new byte[65536];
            var receivedBytes = new List<byte>();

            // Index of the byte being checked. It grows by one for each non-matching byte, so at
            // each check it equals receivedBytes.Count - 1.
            var terminatorCheckCounter = 0;

            var terminatorCheckBuffer = new byte[terminatorSequence.Length];
            do
            {
                // Polls instead of blocking, sleeping 5 ms between checks when nothing has
                // arrived.
                if (stream.DataAvailable)
                {
                    var numberOfBytesRead = stream.Read(readBuffer, 0, readBuffer.Length);

                    for (var i = 0; i < numberOfBytesRead; i++)
                    {
                        receivedBytes.Add(readBuffer[i]);

                        // Once at least as many bytes as the terminator have arrived, this copies
                        // the newest terminator-length bytes into the check buffer.
                        if (receivedBytes.Count >= terminatorCheckBuffer.Length)
                        {
                            // Worked example: with terminator {13,10} and received bytes
                            // 'O','K',13,10, the check at counter 3 copies indices 2..3, which are
                            // {13,10}.
                            Array.Copy(receivedBytes.ToArray(), terminatorCheckCounter - (terminatorCheckBuffer.Length - 1), terminatorCheckBuffer, 0, terminatorCheckBuffer.Length);
                        }

                        if (terminatorCheckBuffer.SequenceEqual(terminatorSequence))
                        {
                            // In that example the index is 3 - 1 = 2, and removing two bytes from
                            // index 2 leaves "OK".
                            var index = terminatorCheckCounter - (terminatorSequence.Length - 1);

                            receivedBytes.RemoveRange(index, terminatorSequence.Length);
                            // Leaves the byte loop. Bytes after the terminator in the same read
                            // are not added to the result.
                            break;
                        }
                        else
                        {
                            terminatorCheckCounter++;
                        }
                    }
                }
                else
                {
                    Thread.Sleep(5);
                }
            } while (!terminatorCheckBuffer.SequenceEqual(terminatorSequence) && Environment.TickCount < (start + timeout));

            return receivedBytes.ToArray();
        }
    }

}
