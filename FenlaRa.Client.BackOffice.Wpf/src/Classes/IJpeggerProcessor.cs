/*
 * Contract for low-level text and byte exchanges over a TcpClient. Most reads come in two forms:
 * one taking only the message, and one taking a client plus a keepClientAlive flag that defaults
 * to false.
 */
using System.Net.Sockets;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public interface IJpeggerProcessor
    {
        TcpClient GetClient();
        string GetStringWithLineFeedEnding(string message);
        string GetStringWithLineFeedEnding(TcpClient client, string message, bool keepClientAlive = false);
        string GetString(string message);
        string GetString(TcpClient client, string message, bool keepClientAlive = false);
        string GetStringForImage(string message);
        string GetStringForImage(TcpClient client, string message, bool keepClientAlive = false);
        byte[] GetBytes(string message);
        /// <summary>
        /// Unless passed, keepClientAlive is false, the timeout is 1000, hasExpectedLength is false
        /// and expectedLength is 0; the terminator sequence has no default and must always be
        /// given.
        /// </summary>
        byte[] GetBytes(TcpClient client, string message, byte[] terminatorSequence, bool keepClientAlive = false, int timeout = 1000, bool hasExpectedLength = false, long expectedLength = 0);
    }
}
