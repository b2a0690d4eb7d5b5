/*
 * Sends commands to a Jpegger image server through an IJpeggerProcessor and parses its text
 * replies into typed rows through an IParser. The default constructor uses the concrete processor
 * and parser; the other injects them. The string fetches retry up to three times, logging each
 * failure, and return an empty string when all attempts fail. GetImage first looks up a blob row,
 * then reads the image bytes on the same client connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class JpeggerController : IJpeggerController
    {
        private IParser _parser;
        private IJpeggerProcessor _processor;

        public JpeggerController()
        {
            _parser = new JpeggerResponseParser();
            _processor = new JpeggerProcessor();
        }

        public JpeggerController(IJpeggerProcessor processor, IParser parser)
        {
            _processor = processor;
            _parser = parser;
        }

        /// <summary>
        /// Wraps raw SQL in a multi-line FETCH command; null or empty SQL throws ArgumentException
        /// instead of being sent.
        /// </summary>
        public IEnumerable<T> Get<T>(string command) where T : class
        {
            if (string.IsNullOrEmpty(command))
            {
                throw new ArgumentException("Jpegger command must have a value.");
            }

            var info = new JpeggerInformation { Sql = command };

            return Get<T>("FETCH", info);
        }

        /// <summary>
        /// The string Get catches its own exceptions, so failures reaching this loop come from the
        /// parser. Each retry re-runs the fetch, and items is cleared so no partial rows from a
        /// failed attempt survive. After three failures the list returned is empty.
        /// </summary>
        public IEnumerable<T> Get<T>(string call, JpeggerInformation info) where T : class
        {
            var items = new List<T>();
            var tries = 0;

            while (tries < 3)
            {
                try
                {
                    var response = Get(call, info);

                    items.AddRange(_parser.Parse<T>(response));
                }
                catch (Exception ex)
                {
                    tries++;

                    LoggingMediator.Log(ex, LogEventType.Error);

                    items.Clear();

                    continue;
                }

                return items;
            }

            return items;
        }

        /// <summary>
        /// Returns the first successful reply. After three failed attempts it returns an empty
        /// string, so callers see failure and an empty reply alike.
        /// </summary>
        public string Get(string call, JpeggerInformation info, bool isMultiLine = true)
        {
            var result = string.Empty;
            var tries = 0;

            while (tries < 3)
            {
                try
                {
                    var jpeggerCommand = JpeggerCommands.GetCommand(call, info, isMultiLine);

                    result = _processor.GetString(jpeggerCommand);
                }
                catch (Exception ex)
                {
                    tries++;

                    LoggingMediator.Log(ex, LogEventType.Error);

                    continue;
                }

                return result;
            }

            return result;
        }

        /// <summary>
        /// Same retry rules as Get, but the processor reads the reply up to a line-feed ending.
        /// </summary>
        public string GetLineFeed(string call, JpeggerInformation info, bool isMultiLine = true)
        {
            var result = string.Empty;
            var tries = 0;

            while (tries < 3)
            {
                try
                {
                    var jpeggerCommand = JpeggerCommands.GetCommand(call, info, isMultiLine);

                    result = _processor.GetStringWithLineFeedEnding(jpeggerCommand);
                }
                catch (Exception ex)
                {
                    tries++;

                    LoggingMediator.Log(ex, LogEventType.Error);

                    continue;
                }

                return result;
            }

            return result;
        }

        /// <summary>
        /// Uses a single-line FETCH and returns the first parsed row. It returns null when there
        /// are no rows or parsing throws; parse errors are logged, not retried.
        /// </summary>
        public T GetSingle<T>(string command) where T : class
        {
            if (string.IsNullOrEmpty(command))
            {
                throw new ArgumentException("Jpegger command must have a value.");
            }

            var info = new JpeggerInformation { Sql = command };

            try
            {
                var jpeggerResponse = Get("FETCH", info, false);

                var response = _parser.Parse<T>(jpeggerResponse);

                if (response.Any())
                {
                    return response.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Error);
            }

            return null;
        }

        /// <summary>
        /// Sends the command exactly as given, without JpeggerCommands formatting; a failure is
        /// logged and yields an empty string.
        /// </summary>
        public string ExecutePreBuiltCommand(string command)
        {
            if (string.IsNullOrEmpty(command))
            {
                throw new ArgumentException("Jpegger command must have a value.");
            }

            try
            {
                return _processor.GetString(command);
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Error);
            }

            return string.Empty;
        }

        public byte[] GetImage(string blobId, bool isPreview = true)
        {
            long numericBlobId;
            // Non-numeric ids return an empty array; parsing also means only a number is placed
            // into the lookup query.
            if (!long.TryParse(blobId, out numericBlobId))
            {
                return new byte[] {};
            }

            var blobCall = JpeggerCommands.GetCommand("FETCH",
                    new JpeggerInformation { Sql = string.Format("SELECT * FROM Blobs WHERE blob_id = {0}", numericBlobId) },
                    false);

            var client = _processor.GetClient();

            var blobResponse = _processor.GetStringForImage(client, blobCall, true);

            var blob = _parser.Parse<BlobModel>(blobResponse).FirstOrDefault();

            // Ids are compared as strings, so "007" parses to 7, but a row id of "7" does not
            // match and an empty array is returned.
            if (blob == null || blob.Blob_Id != blobId)
            {
                return new byte[] {};
            }            

            // Builds "FETCH PREVIEW!" or "FETCH BLOB!", sent on the client that already holds the
            // blob lookup.
            var call = string.Format("{0} {1}!",
                                        "FETCH",
                                        isPreview ? "PREVIEW" : "BLOB");

            // The expected length comes from the preview or image column of the blob row; 0 turns
            // length checking off.
            var expectedLength = GetExpectedLength(isPreview ? blob.Preview : blob.Jpeg_Image);

            return _processor.GetBytes(client,
                                       call,
                                       new byte[] {0xFF, 0xD9},
                                       timeout: 1000,
                                       hasExpectedLength: expectedLength > 0,
                                       expectedLength: expectedLength);
        }

        /// <summary>
        /// Keeps only the digit characters and parses them, e.g. "12,345 bytes" gives 12345. No
        /// digits, or a number too large for long, gives 0.
        /// </summary>
        private long GetExpectedLength(string lenString)
        {
            long value;
         
            var sb = new StringBuilder();
            foreach (var c in lenString)
            {
                int num;
                if (int.TryParse(c.ToString(), out num))
                {
                    sb.Append(num);
                }
            }

            long.TryParse(sb.ToString(), out value);
            return value;
        }
    }
}
