/*
 * This view model offers three actions that talk to capture services over TCP, using ASCII text
 * commands that end with '!'. Image capture sends a capture request built from CameraName and
 * TicketNumber, then shows a status message or a warning based on the reply. Signature capture
 * sends a request to a service on a loopback address naming a jpg in the temp folder, then sends a
 * map request to the capture server, and finally points ImageSource back at that jpg. The SQL test
 * sends a fetch query and splits a non-error reply into lines. Exceptions are logged and reported
 * through SuccessConnect.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using System.Windows.Media.Imaging;
using System.IO;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;

#pragma warning disable 1591

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class JpeggerInterfaceViewModel : ViewModel
    {

        /// <summary>
        /// Plain public fields rather than notifying properties; their current values are read each
        /// time a capture command is built.
        /// </summary>
        public string CameraName;
        public string TicketNumber;

        /// <summary>
        /// Only the catch blocks assign this text, but the image capture raises its notification
        /// after every completed exchange.
        /// </summary>
        public string SuccessConnect { get; set; }
        public JpeggerInterfaceViewModel()
        {
            // Starts at the same temp-folder jpg path that the signature request names and that
            // both later methods assign again.
            ImageSource = Path.GetTempPath() + "sig_without_text.jpg";
            CameraName = "scale 3";
            TicketNumber = "128";

            Actions.Add(new ViewAction("Image Capture", false,
                       delegate(IViewAction action, Object o)
                       {
                           JpeggerCapture();
                       }));

            Actions.Add(new ViewAction("Signature Capture", false,
                       delegate(IViewAction action, Object o)
                       {
                           SignatureCapture();
                       }));

            Actions.Add(new ViewAction("SQL Test", false,
                       delegate(IViewAction action, Object o)
                       {
                           SQLCapture();
                       }));

            // Added last, so the close action follows the three capture actions.
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }

        public string ImageSource { get; set; }

        public BitmapImage SignatureImage { get; set; }


        /// <summary>
        /// Opens a new connection on each call, sends one capture command and decides success from
        /// the start of the reply.
        /// </summary>
        public void JpeggerCapture()
        {

            try
            {
                TcpClient client = new TcpClient();
                IPEndPoint serverEndPoint = new IPEndPoint(IPAddress.Parse("192.168.0.200"), 3333);
                client.Connect(serverEndPoint);

                //Get a client stream for reading and writing.
                NetworkStream clientStream = client.GetStream();
                ASCIIEncoding encoder = new ASCIIEncoding();
                // With the defaults, this encodes "capture camera_name=<scale 3>
                // ticket_nbr=<128>!".
                byte[] buffer = encoder.GetBytes("capture camera_name=<" + CameraName + "> ticket_nbr=<" + TicketNumber + ">!");
                byte[] result = new byte[10];
                clientStream.Write(buffer, 0, buffer.Length);

                // At most 10 bytes are read, and one Read may return fewer; bytes that are not
                // filled stay zero and become '\0' characters in the reply string.
                clientStream.Read(result, 0, 10);
                StringBuilder sb = new StringBuilder();
                foreach (byte b in result)
                {
                    // Convert.ToChar(byte) yields the character with the same code, so the reply
                    // is decoded byte by byte rather than through the encoder.
                    Char c = Convert.ToChar(b);
                    sb.Append(c.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                // Only the first 10 bytes are examined, so the 7-character "SUCCESS" has to appear
                // within them for the status path to be taken.
                if (sb.ToString().Contains("SUCCESS"))
                {
                    StatusMessageHelper.Show(sb.ToString());
                }
                else
                {
                    MessageBoxHelper.Show("Jpegger connection failed. Make sure Jpegger is running and camera is configured.",
                string.Empty, MessageBoxButtons.OK, MessageBoxImages.Warning);
                }

                NotifyChanged("SuccessConnect");
                clientStream.Flush();

            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex);
                SuccessConnect = "Error sending capture information";
                NotifyChanged("SuccessConnect");
            }

        }

        /// <summary>
        /// Two exchanges on two connections: a signature request first, then a map request to the
        /// capture server on the same port that JpeggerCapture uses.
        /// </summary>
        public void SignatureCapture()
        {
            try
            {
                TcpClient TcpSignatureCapture = new TcpClient();
                IPEndPoint serverEndPointSignatureCapture = new IPEndPoint(IPAddress.Parse("127.0.0.2"), 3334);
                TcpSignatureCapture.Connect(serverEndPointSignatureCapture);
                NetworkStream clientStreamSignatureCapture = TcpSignatureCapture.GetStream();
                string filePath = Path.GetTempPath();
                ASCIIEncoding encoder = new ASCIIEncoding();
                // The file path is the temp folder plus the same file name that ImageSource is set
                // to at the end of this method.
                byte[] signatureBuffer = encoder.GetBytes("Sigcap Sig_id=<1>Receipt_nbr=<256>Sig_file=<" + filePath + "sig_without_text.jpg>!");
                clientStreamSignatureCapture.Write(signatureBuffer, 0, signatureBuffer.Length);

                // The reply buffer is sized by the client's SendBufferSize, so the Read is not
                // limited to a fixed small size.
                byte[] SignatureResult = new byte[TcpSignatureCapture.SendBufferSize];
                clientStreamSignatureCapture.Read(SignatureResult, 0, SignatureResult.Length);
                StringBuilder sb = new StringBuilder();
                foreach (byte b in SignatureResult)
                {
                    Char c = Convert.ToChar(b);
                    sb.Append(c.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }

                TcpClient client = new TcpClient();
                IPEndPoint serverEndPoint = new IPEndPoint(IPAddress.Parse("192.168.0.200"), 3333);
                client.Connect(serverEndPoint);

                //Get a client stream for reading and writing.
                NetworkStream clientStream = client.GetStream();
                // The receipt and ticket numbers here are fixed literals; the TicketNumber field
                // is not used in this request.
                signatureBuffer = encoder.GetBytes("map receipt_nbr=<256> ticket_nbr=<208>!");
                clientStream.Write(signatureBuffer, 0, signatureBuffer.Length);

                byte[] s = new byte[client.SendBufferSize];

                clientStream.Read(s, 0, s.Length);
                sb = new StringBuilder();
                foreach (byte b in s)
                {
                    Char c = Convert.ToChar(b);
                    sb.Append(c.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }

            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex);
                SuccessConnect = "Error retrieving signature information";
                NotifyChanged("SuccessConnect");
            }
            // Runs after the try/catch, so ImageSource is reassigned and notified even when either
            // exchange failed.
            ImageSource = Path.GetTempPath() + "sig_without_text.jpg";
            NotifyChanged("ImageSource");
        }

        /// <summary>
        /// The using block disposes the client on both normal and exceptional exit, unlike the
        /// other two methods.
        /// </summary>
        public void SQLCapture()
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    IPEndPoint serverEndPoint = new IPEndPoint(IPAddress.Parse("192.168.0.200"), 3333);
                    client.Connect(serverEndPoint);

                    //Get a client stream for reading and writing.
                    NetworkStream clientStream = client.GetStream();
                    StringBuilder sb = new StringBuilder();
                    StringBuilder jpeggerLogMessage = new StringBuilder();
                    ASCIIEncoding encoder = new ASCIIEncoding();
                    StringBuilder resultsB = new StringBuilder();
                    sb.Clear();
                    jpeggerLogMessage.Clear();
                    // Each fragment ends with a space so that the appended pieces form one valid
                    // statement.
                    sb.Append("SELECT CONVERT(varbinary(max), jpeg_image) AS jpeg_image ");
                    sb.Append("FROM blobs ");
                    sb.Append("WHERE blob_id = 5 ");
                    string s = sb.ToString();
                    // The result is "fetch sql =< SELECT ... WHERE blob_id = 5 >rows=<1000>!",
                    // with the query placed between the angle brackets.
                    var command = "fetch sql =< " + s + ">rows=<1000>!";
                    byte[] signatureBuffer = encoder.GetBytes(command);
                    byte[] resultBuffer = new byte[client.SendBufferSize];
                    clientStream.Write(signatureBuffer, 0, signatureBuffer.Length);
                    clientStream.Read(resultBuffer, 0, resultBuffer.Length);
                    // A reply whose first byte is 'E' is treated as an error, and decoding is
                    // skipped.
                    char test = Convert.ToChar(resultBuffer[0]);
                    if (test != 'E')
                    {
                        foreach (byte b in resultBuffer)
                        {
                            Char c = Convert.ToChar(b);
                            resultsB.Append(c.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        }
                        // Removes the '\0' padding left in the unfilled buffer, trims, and splits
                        // the text into one entry per '\n'-separated line.
                        var items = resultsB.ToString().Replace("\0", "").Trim().Split('\n');
                    }
                }
            }

            catch (Exception ex)
            {
                LoggingMediator.Log(ex);
                SuccessConnect = "Error retrieving signature information";
                NotifyChanged("SuccessConnect");
            }
            // As in SignatureCapture, the image path is re-announced whether or not the fetch
            // succeeded.
            ImageSource = Path.GetTempPath() + "sig_without_text.jpg";
            NotifyChanged("ImageSource");
        }
    }
}
