using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Ink;
using GdiColor = System.Drawing.Color;

namespace FenlaRa.Devices
{
    /// <summary>
    /// The shared contract for signature pads, letting callers drive either pad vendor through the
    /// same methods.
    /// </summary>
    public interface ISignaturePad : IDevice
    {
        // ********************
        //    Properties
        // ********************

        string SavePath { get; set; }
        /// <summary>
        /// SavePathJpegger is passed to DisplaySignatureForm as the save path for the signature
        /// images.
        /// </summary>
        string SavePathJpegger { get; set; }

        /// <summary>
        /// Gets the name of the file including text.
        /// </summary>
        /// <value>The name of the file including text.</value>
        string FilenameWithText { get; }
        /// <summary>
        /// Gets the name of the file without text.
        /// </summary>
        /// <value>The name of the file without text.</value>
        string FilenameWithoutText { get; }
        /// <summary>
        /// The Wacom pad's overrides of these properties are get-only and read from device
        /// capability, so they cannot be set there.
        /// </summary>
        int DisplayWidth { get; set; }
        int DisplayHeight { get; set; }
        /// <summary>
        /// Set only when ink was actually captured, as in the Topaz check that at least one point
        /// exists.
        /// </summary>
        bool SignatureWasSubmitted { get; set; }

        // ********************
        //    Methods
        // ********************

        void DisplaySignatureForm(StrokeCollection signatureDisplay, string savePathJpegger, bool isForward = true, bool redisplay = false);
        /// <summary>
        /// Sets the disclaimer text for the signature form.
        /// </summary>
        void SetDisclaimerText(string text);
        void DisplayImage(byte[] image = null);
        void ClearDisplay();
        void SaveImage();
        void DisplayThankYou();
        void Connect();
        void Disconnect();

        // ********************
        //    Events
        // ********************

        event EventHandler<EventArgs> SignatureDisplayChanged;
        event EventHandler<EventArgs> SignaturePadBackgroundImageChanged;
        event EventHandler<EventArgs> SignatureSubmitted;

        /// <summary>
        /// These are raised by the on-pad buttons and can also be called directly from the host UI.
        /// </summary>
        void OkClicked(object sender, EventArgs e);
        void ClearClicked(object sender, EventArgs e);
        void NextClicked(object sender, EventArgs e);

        List<Button> GetButtons();
        System.Windows.Media.Imaging.BitmapSource GetSignaturePadBackgroundImage();

        /// <summary>
        /// Gets the signature image.
        /// </summary>
        /// <returns>System.Windows.Media.Imaging.BitmapSource.</returns>
        System.Windows.Media.Imaging.BitmapSource GetSignatureImage();
    }
}
