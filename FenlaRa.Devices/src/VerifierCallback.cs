/*
 * Turns the scanner driver's native callbacks into .NET events. Initialize must run before the
 * three fields are handed to the driver, because until then they are null.
 */
using System;

namespace FenlaRa.Devices
{
    /// <summary>
    /// Holds the callbacks handed to the scanner driver in fields, so they stay alive, and raises
    /// them as events.
    /// </summary>
    public class VerifierCallback
    {
        public class ConnectedEventArgs : EventArgs { }

        public class ImageReadyEventArgs : EventArgs { }

        public delegate void ConnectedEventHandler(object sender, ConnectedEventArgs e);

        public delegate void ImageReadyEventHandler(object sender, ImageReadyEventArgs e);

        public event ConnectedEventHandler Connected;
        /// <summary>
        /// Disconnected reuses the connected event's handler and argument types.
        /// </summary>
        public event ConnectedEventHandler Disconnected;
        public event ImageReadyEventHandler ImageReady;

        public VerifierNative.CallBack_Connect m_ConnectCallback;
        public VerifierNative.CallBack_Connect m_DisconnectCallback;
        public VerifierNative.LiveImageReadyCallback m_LiveImageReadyCallback;

        public void Initialize()
        {
            // The argument the driver passes is ignored. Each callback raises its event only when
            // there are subscribers, and it runs on whatever thread the driver calls from.
            m_ConnectCallback = nullFunction => Connected?.Invoke(this, new ConnectedEventArgs());
            m_DisconnectCallback = nullFunction => Disconnected?.Invoke(this, new ConnectedEventArgs());
            m_LiveImageReadyCallback = nullFunction => ImageReady?.Invoke(this, new ImageReadyEventArgs());
        }
    }
}
