/*
 * Builds a SerialPort from the five settings in a ComDefinition and turns an ArgumentException
 * from the SerialPort constructor into a ComException that names the port and keeps the original
 * as its inner exception. The port is only constructed here, not opened.
 */
using System;
using System.IO.Ports;

namespace FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard
{
    /// <summary>
    /// Settings of a serial (COM) port.
    /// </summary>
    public class ComDefinition
    {
        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public Parity Parity { get; set; }
        public int DataBits { get; set; }
        public StopBits StopBits { get; set; }
    }

    /// <summary>
    /// Makes serial ports from a ComDefinition; settings the port refuses raise a ComException.
    /// </summary>
    public static class ComObject
    {
        public static SerialPort InitializeCom(ComDefinition definition)
        {
            // Subclasses such as ArgumentOutOfRangeException are caught too, since they derive
            // from ArgumentException; any other exception type passes through unwrapped.
            try
            {
                return new SerialPort(definition.PortName, definition.BaudRate, definition.Parity, definition.DataBits, definition.StopBits);
            }
            catch (ArgumentException e)
            {
                throw new ComException(string.Format("Invalid settings for port {0}: {1}", definition.PortName, e.Message), e);
            }
        }
    }

    public class ComException : Exception
    {
        public ComException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
