/*
 * Contract for a controller that takes string commands and returns typed item sequences, a single
 * typed item, raw or line-feed-ended strings, image bytes by blob id, or the result of a prebuilt
 * command.
 */
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public interface IJpeggerController
    {
        IEnumerable<T> Get<T>(string command) where T : class;
        IEnumerable<T> Get<T>(string call, JpeggerInformation info) where T : class;
        /// <summary>
        /// Callers that omit isMultiLine get true.
        /// </summary>
        string Get(string call, JpeggerInformation info, bool isMultiLine = true);
        string GetLineFeed(string call, JpeggerInformation info, bool isMultiLine = true);
        T GetSingle<T>(string command) where T : class;
        /// <summary>
        /// Callers that omit isPreview get true.
        /// </summary>
        byte[] GetImage(string blobId, bool isPreview = true);
        string ExecutePreBuiltCommand(string command);
    }
}
