using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Camera
{
    /// <summary>
    /// Pulls images from a camera using its stored raw GET request, either by polling single stills
    /// or by splitting a multipart MJPEG stream on its boundary.
    /// </summary>
    public class LiveFeedViewModel : ViewModel
    {
        #region Variables and Fields
        private static readonly byte[] Jpegstart = new byte[] { 0xFF, 0xD8, 0xFF };
        private static readonly byte[] Jpegsend = new byte[] { 0xFF, 0xD9 };
        private CancellationTokenSource _cts;

        private BitmapImage _image;
        #endregion

        #region Public Properties
        public bool IsRunning { get; set; }

        /// <summary>
        /// Contains the current image.
        /// </summary>
        public BitmapImage Image
        {
            get
            {
                return _image;
            }

            set
            {
                _image = value;

                NotifyChanged("Image");
            }
        }

        /// <summary>
        /// Represents the raw GET request associated with a camera.
        /// </summary>
        public string RawGetRequest { get; set; }

        /// <summary>
        /// Represents whether or not this is MJPEG streaming.
        /// </summary>
        public bool IsMjpeg { get; set; }

        //Retain Image when the Stop method is Called.
        private bool RetainStillImage;
        #endregion

        /// <summary>
        /// Looks the camera up by name within the current yard. Any result other than the value 1,
        /// including a missing camera or text that does not parse, means still images. Only an
        /// ArgumentException is caught and logged here.
        /// </summary>
        private Task<bool> GetIsMjpeg(string cameraName, CancellationToken ct)
        {
            return Task.Run(() =>
                {
                    try
                    {
                        // Setup the request, get the return value.
                        var controller = new JpeggerController();
                        string request = JpeggerCommands.GetCameraByNameCommand(cameraName, YardOptions.YardId);
                        var cameras = controller.Get<CameraType>(request).FirstOrDefault();

                        // GET THE IsMJPEG Result in the CameraType
                        int mjpegSource = 0;

                        if (cameras != null)
                        {
                            int.TryParse(cameras.IsMJPEG, out mjpegSource);
                        }

                        return mjpegSource == 1;
                    }
                    catch (ArgumentException ae)
                    {
                        LoggingMediator.Log(ae, LogEventType.Exception);
                        return false;
                    }
                }, ct);
        }

        /// <summary>
        /// With retainStillImage set, the last frame stays on screen after stopping or on an error.
        /// </summary>
        public LiveFeedViewModel(bool retainStillImage = false)
        {
            RetainStillImage = retainStillImage;

            _cts = new CancellationTokenSource();
        }

        /// <summary>
        /// Gets the camera's GET request and attempts to turn it into an
        /// HttpRequest.
        /// </summary>
        /// <param name="cameraName">The camera's name</param>
        /// <param name="ct">The cancellation token</param>
        /// <returns>Returns the camera's GET request</returns>
        public Task<string> GetCameraGetRequest(string cameraName, CancellationToken ct)
        {
            return Task.Run(() =>
                {
                    // A null or empty camera name returns an empty request without calling out,
                    // and that empty request later fails parsing and yields null request info.
                    return string.IsNullOrEmpty(cameraName) ? "" : Jpegger.GetCameraGetRequest(cameraName);
                }, ct);
        }

        /// <summary>
        /// This method stops the Image Generation
        /// </summary>
        public void Stop()
        {
            IsRunning = false;
            // Cancelling only ends the loops when they next check the token or reach a cancellable
            // read. Run's web requests do not take the token.
            _cts.Cancel();

            if (!RetainStillImage)
                Image = null;
        }

        /// <summary>
        /// This instance method can be used to stop an already running 
        /// process that is in this instance and kick off a new process
        /// altogether. This is only one of many ways to stop an already
        /// running process in this instance and start a new one. Make sure
        /// you have a proper sleep cycle here or use locking mechanisms
        /// to track a task that might be running in a nother thread.
        /// </summary>
        /// <param name="cameraName"></param>
        public async void Start(string cameraName)
        {
            //Check to see if there is already current activity in this instance
            //If so, we know we need to kill it.
            if (IsRunning)
                Stop();

            //Can't rightly know if this task has exited out, so at the very minimum there needs
            //to be some allowance for that.
            Thread.Sleep(20);

            // A fresh source is needed because the previous one may already be cancelled, and a
            // cancelled source cannot be reused.
            _cts = new CancellationTokenSource();

            IsRunning = true;

            try
            {
                //Use this result before continuing on.
                IsMjpeg = await GetIsMjpeg(cameraName, _cts.Token);

                //Validate the request before moving forward
                RawGetRequest = await GetCameraGetRequest(cameraName, _cts.Token);

                //Generate the web request
                var requestInfo = await GenerateWebRequest(RawGetRequest, _cts.Token);

                // A null result means the raw request could not be parsed, and that has already
                // been logged, so the feed just does not start.
                if (requestInfo == null)
                    return;

                //Associate the last token from the [cts] instance
                var ct = _cts.Token;

                // The token is captured once so this run keeps its own token even after a later
                // Start replaces the source.
                await (!IsMjpeg ? Run(requestInfo, ct) : RunMjpeg(requestInfo, ct));
            }
            catch (Exception e)
            {
                // Cancellation is the normal way to stop, so it is not logged, but the image is
                // still cleared unless it is being retained.
                if (e is OperationCanceledException)
                {
                    if (!RetainStillImage)
                        ClearImage();

                    return;
                }

                LoggingMediator.Log(e, LogEventType.Exception);

                if (!RetainStillImage)
                    ClearImage();
            }
        }

        private async Task Run(WebRequestInfo requestInfo, CancellationToken ct)
        {
            //Validate information before running.
            if (requestInfo == null)
                return;

            // Polls single images back to back with no delay until cancelled, and each response
            // body is treated as one whole image.
            while (true)
            {
                //Check for request cancellation
                if (ct.IsCancellationRequested)
                    ct.ThrowIfCancellationRequested();

                using (var response = await CreateWebRequest(requestInfo).GetResponseAsync())
                {
                    using (var responseStream = response.GetResponseStream())
                    {
                        using (var ms = new MemoryStream())
                        {
                            await responseStream.CopyToAsync(ms);

                            Action action = () => { Image = GetBitmapImage(ms.ToArray()); };

                            // Image must be set on the UI thread, and the bytes are copied out
                            // before the memory stream is disposed.
                            await Application.Current.Dispatcher.BeginInvoke(action, DispatcherPriority.Normal);
                        }
                    }
                }
            }
        }

        private async Task RunMjpeg(WebRequestInfo requestInfo, CancellationToken ct)
        {
            //Always validate the request information.
            if (requestInfo == null)
                return;

            //This is simply a container for it all.
            var imageData = new List<byte>();

            // Each read can return up to 1 MB, and frame bytes accumulate in imageData across
            // reads and across reconnects.
            var buffer = new byte[1024 * 1024 * 1]; // 1mb Buffer
            while (true)
            {
                //Check for request cancellation
                if (ct.IsCancellationRequested)
                    ct.ThrowIfCancellationRequested();

                // When the stream ends the outer loop reconnects with a new request.
                using (var response = await CreateWebRequest(requestInfo).GetResponseAsync())
                {
                    var boundary = GetBoundary((HttpWebResponse)response);
                    using (var responseStream = response.GetResponseStream())
                    {
                        int length;
                        do
                        {
                            if (responseStream != null && responseStream.CanRead)
                            {

                                length = await responseStream.ReadAsync(buffer, 0, buffer.Length, ct);

                                for (var i = 0; i < length; i++)
                                {
                                    // The check runs before the byte is added, so the boundary
                                    // bytes end up at the tail of imageData, and the current byte
                                    // is dropped when a boundary matches.
                                    if (IsBoundaryFound(imageData, boundary))
                                    {
                                        // Data no longer than the boundary itself holds no image,
                                        // which happens on the first boundary of a stream.
                                        if (imageData.Count > boundary.Length)
                                        {
                                            // A copy is handed over because imageData is cleared
                                            // right after.
                                            var r = new List<byte>(imageData);
                                            // set the image
                                            await SetImage(r);
                                        }
                                        imageData.Clear();
                                    }
                                    else
                                    {
                                        imageData.Add(buffer[i]);
                                    }
                                }

                                buffer = new byte[1024 * 1024 * 1]; // 1mb Buffer
                            }
                            else
                            {
                                length = -1;
                            }
                        } while (length > 0);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the part headers in front of the JPEG and decodes the result on the UI thread at
        /// idle priority, so frames do not crowd out input.
        /// </summary>
        private async Task SetImage(List<byte> data)
        {
            var imageData = GetParsedJpeg(data);
            Action action = () => { Image = GetBitmapImage(imageData); };

            // May be null, if screen is shut down.
            if (Application.Current == null)
                return;

            await Application.Current.Dispatcher.BeginInvoke(action, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// This method takes in a byte collection that 
        /// contains the JPEG data as if it was a stream
        /// (which it was), and then uses that information
        /// to decode the JPEG data into a byte collection.
        /// </summary>
        /// <param name="bytes">Byte Collection - JPEG Stream</param>
        /// <returns>Array of Bytes</returns>
        private byte[] GetParsedJpeg(List<byte> bytes)
        {
            var startLocation = GetJpegStartLocation(bytes);
            // If no start marker is found, the start equals the count and the result is an empty
            // array, which GetBitmapImage turns into null.
            var newBytes = new byte[bytes.Count - startLocation];

            bytes.CopyTo(startLocation, newBytes, 0, bytes.Count - startLocation);

            return newBytes;
        }

        /// <summary>
        /// This method returns the start location of the JPEG
        /// bytes in the data that was supplied.
        /// </summary>
        /// <param name="bytes">Byte Collection</param>
        /// <returns>Int - The index where the JPEG data begins</returns>
        private int GetJpegStartLocation(IList<byte> bytes)
        {
            var i = 0;
            var compareSequence = new byte[Jpegstart.Length];

            // Slides a window the length of the start marker across the data. For a match ending
            // at index 5 with a three-byte marker, the start is 5 - 2 = 3.
            for (; i < bytes.Count; i++)
            {
                //build up the sequence
                if (i < compareSequence.Length)
                {
                    compareSequence[i] = bytes[i];
                }
                else
                {
                    //shift all bytes left
                    var bytes2Compare = new byte[compareSequence.Length];
                    for (var j = 1; j < compareSequence.Length; j++)
                    {
                        bytes2Compare[j - 1] = compareSequence[j];
                    }

                    bytes2Compare[compareSequence.Length - 1] = bytes[i];
                    compareSequence = bytes2Compare;
                }

                if (compareSequence.SequenceEqual(Jpegstart))
                {
                    i -= (Jpegstart.Length - 1);
                    break;
                }
            }

            // This returns bytes.Count when no marker is found.
            return i;
        }

        /// <summary>
        /// True when the last boundary-length bytes of imageData equal the boundary. This is
        /// rebuilt on every byte, so the cost grows with the boundary length.
        /// </summary>
        private bool IsBoundaryFound(IList<byte> imageData, ICollection<byte> boundary)
        {
            if (imageData.Count() < boundary.Count)
                return false;

            var temp = new List<byte>();

            for (var i = imageData.Count(); i > imageData.Count() - boundary.Count; i--)
            {
                temp.Insert(0, imageData[i - 1]);
            }

            return boundary.SequenceEqual(temp);
        }

        private byte[] GetBoundary(HttpWebResponse response)
        {
            var contenttype = response.Headers["Content-Type"];

            if (string.IsNullOrEmpty(contenttype) || !contenttype.Contains("="))
                throw new Exception("Invalid content type.");

            // Takes the text after the first '='. A quoted value or extra parameters after it
            // would stay in the boundary text.
            var boundarytemp = contenttype.Split('=')[1];

            // The multipart delimiter in the body is the boundary with two leading dashes, so the
            // dashes are added if the header left them out.
            var boundary = boundarytemp.StartsWith("--") ? boundarytemp : "--" + boundarytemp;

            return Encoding.UTF8.GetBytes(boundary);
        }

        private WebRequest CreateWebRequest(WebRequestInfo requestInfo)
        {
            var request = WebRequest.Create(requestInfo.Uri);
            foreach (var head in requestInfo.Headers)
            {
                AddHeader(request, head.Key, head.Value);
            }

            return request;
        }

        private static void AddHeader(WebRequest request, HttpRequestHeader key, string value)
        {
            var httpRequest = request as HttpWebRequest;
            if (httpRequest == null)
            {
                request.Headers.Add(key, value);
                return;
            }

            // Restricted headers must be set through their properties.
            switch (key)
            {
                case HttpRequestHeader.Accept:
                    httpRequest.Accept = value;
                    break;
                case HttpRequestHeader.Connection:
                    if (value.Equals("keep-alive", StringComparison.OrdinalIgnoreCase))
                        httpRequest.KeepAlive = true;
                    else if (value.Equals("close", StringComparison.OrdinalIgnoreCase))
                        httpRequest.KeepAlive = false;
                    else
                        httpRequest.Connection = value;
                    break;
                case HttpRequestHeader.UserAgent:
                    httpRequest.UserAgent = value;
                    break;
                case HttpRequestHeader.Referer:
                    httpRequest.Referer = value;
                    break;
                case HttpRequestHeader.ContentType:
                    httpRequest.ContentType = value;
                    break;
                default:
                    request.Headers.Add(key, value);
                    break;
            }
        }

        /// <summary>
        /// This method is called simply to clear the image from
        /// the UI.
        /// </summary>
        private void ClearImage()
        {
            Action action = () => { Image = null; };

            // I don't care about any errors here at all.  Doesn't matter what thread
            // we're on and so forth, if this fails then oh well.  Who cares.
            Application.Current.Dispatcher.BeginInvoke(action,
                                                        DispatcherPriority.Normal);
        }

        /// <summary>
        /// Expects the host in line one, the GET line in line two, and headers in the lines after,
        /// with empty lines dropped. Any parse failure is logged and returns null instead of
        /// throwing.
        /// </summary>
        private Task<WebRequestInfo> GenerateWebRequest(string rawRequest, CancellationToken ct)
        {
            return Task.Run(() =>
                {
                    try
                    {
                        var requestInfo = new WebRequestInfo();
                        var requestLines = rawRequest.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                        requestInfo.Uri = BuildUri(requestLines);

                        for (var j = 2; j < requestLines.Length; j++)
                        {
                            var t = ParseHeaderType(requestLines[j]);
                            var v = ParseHeaderValue(requestLines[j]);

                            // Host is skipped because WebRequest sets it from the URI and rejects
                            // setting it directly. A duplicate header name throws here and so
                            // returns null.
                            if (t != HttpRequestHeader.Host)
                            {
                                requestInfo.Headers.Add(t, v);
                            }
                        }

                        return requestInfo;
                    }
                    catch (Exception e)
                    {
                        LoggingMediator.Log(e, LogEventType.Exception);
                        LoggingMediator.Log("Unable to parse the camera GET request.", LogEventType.Information);

                        return null;
                    }
                }, ct);
        }

        private string ParseHeaderValue(string value)
        {
            var valueStartPosition = value.IndexOf(':');
            // The terminator is bypassed, so the value runs to the end of the line, commas
            // included.
            var v = GetSubString(value, ++valueStartPosition, ',', true);

            return v.Trim();
        }

        private HttpRequestHeader ParseHeaderType(string value)
        {
            var headerName = GetSubString(value, 0, ':', false);

            HttpRequestHeader t;

            // Header names must match HttpRequestHeader enum names, so a wire-form name such as
            // "User-Agent" with a dash does not parse and fails the whole request.
            if (!Enum.TryParse(headerName, out t))
            {
                throw new ArgumentException(string.Format("Invalid Header: {0}", headerName));
            }

            return t;
        }

        private Uri BuildUri(IList<string> requestLines)
        {
            if (requestLines == null)
            {
                throw new ArgumentNullException("requestLines");
            }

            if (!requestLines.Any())
            {
                throw new ArgumentException("Raw request provided no information.");
            }

            if (!ValidateIpAddress(requestLines[0]))
            {
                throw new ArgumentException(string.Format("Invalid IP Address provided: {0}", requestLines[0]));
            }

            if (requestLines.Count() < 2)
            {
                throw new ArgumentException("Raw request does not contain a resource identifier.");
            }

            var resource = ParseResourceLine(requestLines[1]);

            return new Uri(string.Format("http://{0}{1}", requestLines[0], resource));
        }

        private string ParseResourceLine(string requestLine)
        {
            if (!requestLine.StartsWith("GET"))
            {
                throw new ArgumentException("Resource line is not a GET request");
            }
            var resourceStartPosition = requestLine.IndexOf(' ');
            // Takes the text between the first and second spaces, which is the path.
            return GetSubString(requestLine, ++resourceStartPosition, ' ', false);
        }


        private string GetSubString(string value, int curPos, char terminator = ',', bool bypassTerminator = false)
        {
            var sb = new StringBuilder();
            while (curPos < value.Length && (bypassTerminator || value[curPos] != terminator))
            {
                char curChar = value[curPos];
                sb.Append(curChar);
                curPos++;
            }
            return sb.ToString();
        }

        private bool ValidateIpAddress(string ipAddress)
        {
            Uri checkUri;
            return Uri.TryCreate(string.Format("http://{0}", ipAddress), UriKind.RelativeOrAbsolute, out checkUri);
        }
        #region Image Processor
        /// <summary>
        /// this method is not at all limited to just showing live feed, it has the
        /// capability of turning btype to an image from any source
        /// </summary>
        /// <param name="imageBytes"></param>
        /// <returns></returns>
        public static BitmapImage GetBitmapImage(byte[] imageBytes)
        {
            try
            {
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // The stream stays attached to the bitmap, and freezing it lets the image be used
                // across threads. Any decode failure returns null, which blanks the image.
                bitmapImage.StreamSource = new MemoryStream(imageBytes);
                bitmapImage.EndInit();
                //Freeze makes the bitmap immutable
                bitmapImage.Freeze();
                return bitmapImage;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }

    internal class WebRequestInfo
    {
        public WebRequestInfo()
        {
            Headers = new Dictionary<HttpRequestHeader, string>();
        }
        public Uri Uri { get; set; }

        public Dictionary<HttpRequestHeader, string> Headers { get; set; }
    }

    public class LiveFeedWorkItem
    {
        internal WebRequestInfo RequestInfo { get; set; }
    }
}
