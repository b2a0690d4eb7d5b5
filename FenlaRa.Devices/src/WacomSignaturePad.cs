/*
 * Drives a Wacom STU tablet through the wgssSTU library. The first USB device found is connected,
 * and each pen sample reaches OnPenData. OnPenData maps tablet units to screen pixels, sends
 * presses to the base class's Buttons and records strokes. Stroke samples are kept twice at
 * matching indexes, raw in PenData and converted in ConvertedPenData, and each segment is drawn
 * into a WPF DrawingVisual on its dispatcher. Screens drawn into the base Bitmap are flattened to
 * the pad's native 1-bit data and written with writeImage. DisplayThankYou closes the drawing and
 * renders it into a GDI bitmap as SubmittedSignature.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CODE.Framework.Core.Utilities;
using wgssSTU;

namespace FenlaRa.Devices
{

    /// <summary>
    /// Class that handles the specialized implementation for the Wacom STU signature device
    /// </summary>
    public class WacomSignaturePad : SignaturePad
    {
        /// <summary>
        /// Let OnPenData know whether or not we are in a click event
        /// </summary>
        private int IsDown;

        /// <summary>
        /// Track whether Dispose has been called.
        /// </summary>
        private bool disposedValue;

        #region Properties

        /// <summary>
        /// The USB device chosen by InitializeDevice; it is null until a device is found.
        /// </summary>
        public IUsbDevice Device { get; set; }

        public Tablet Tablet { get; set; }

        /// <summary>
        /// Capability and Information are fetched from the tablet on every read and are null while
        /// Tablet is null. DisplayWidth and DisplayHeight read screenWidth and screenHeight through
        /// Capability.
        /// </summary>
        public ICapability Capability { get { return this.Tablet?.getCapability(); } }

        /// <summary>
        /// Gets the information.
        /// </summary>
        /// <value>
        /// The information.
        /// </value>
        public IInformation Information { get { return this.Tablet?.getInformation(); } }

        /// <summary>
        /// Gets the encoding mode.
        /// </summary>
        /// <value>
        /// The encoding mode.
        /// </value>
        public encodingMode EncodingMode { get { return encodingMode.EncodingMode_1bit; } }

        /// <summary>
        /// Gets or sets the pen data.
        /// </summary>
        /// <value>
        /// The pen data.
        /// </value>
        public List<IPenData> PenData { get; set; }

        /// <summary>
        /// Used to store the converted pen data
        /// </summary>
        public List<System.Windows.Point> ConvertedPenData { get; set; }

        /// <summary>
        /// Gets or sets the bitmap data.
        /// </summary>
        /// <value>
        /// The bitmap data.
        /// </value>
        public byte[] BitmapData { get; set; }

        /// <summary>
        /// Has no setter: both display sizes always come from the connected tablet's capability.
        /// </summary>
        public override int DisplayWidth { get { return this.Capability.screenWidth; } }

        public override int DisplayHeight { get { return this.Capability.screenHeight; } }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Fires whenever we need to refresh the signature display
        /// </summary>
        public override event EventHandler<EventArgs> SignatureDisplayChanged;
        #endregion


        #region Rendering IVars

        /// <summary>
        /// Hold that which is drawn ( from the tablet )
        /// </summary>
        private DrawingVisual DrawingVisual { get; set; }

        /// <summary>
        /// Drawing context opened on the DrawingVisual
        /// </summary>
        private DrawingContext DrawingContext { get; set; }

        /// <summary>
        /// Will store the RenderedBitmap
        /// </summary>
        private RenderTargetBitmap RenderTargetBitmap { get; set; }

        /// <summary>
        /// A frozen black pen, 5 wide, used for stroke segments and for the outline of the white
        /// fallback background.
        /// </summary>
        private System.Windows.Media.Pen Pen { get; set; }
        #endregion


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WacomSignaturePad"/> class.
        /// </summary>
        public WacomSignaturePad()
        {
            LoggingMediator.Log("WacomSignaturePad: Entering constructor.", LogEventType.Information);
            this.Name = "WacomSignaturePad";

            // OnPenData fills the two lists in step, so an index in one matches the same sample in
            // the other.
            this.PenData = new List<IPenData>();
            this.ConvertedPenData = new List<System.Windows.Point>();
            // Text limits for this pad; the Topaz pad uses 550 and 400.
            StringParser.MaxCharacters = 950;
            StringParser.MaxCharactersSignature = 500;

            SolidColorBrush colorBrush = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("Black"));
            this.Pen = new System.Windows.Media.Pen(colorBrush, 5);
            // Freezing lets the pen be used on the dispatcher thread that draws, whichever thread
            // ran the constructor.
            this.Pen.Freeze();
            LoggingMediator.Log("WacomSignaturePad: Exiting constructor.", LogEventType.Information);
        }

        #endregion


        #region Connection / Initialisation
        /// <summary>
        /// Takes the first STU pad on USB, connects to it and listens for its pen data.
        /// </summary>
        public override void InitializeDevice()
        {
            // Only the first device found is used. With none, the method logs and returns, leaving
            // Device and Tablet null.
            var usbDevices = new UsbDevices();
            if (usbDevices.Count == 0)
            {
                LoggingMediator.Log("WacomSignaturePad: No Wacom STU device found.", LogEventType.Information);
                return;
            }

            this.Device = usbDevices[0];
            this.Tablet = new Tablet();
            this.Connect();
            // The pen handler is attached only after Connect returns. Connect throws on a non-zero
            // error code, so a failed connection leaves no handler attached.
            this.Tablet.onPenData += this.OnPenData;
        }

        public override void Disconnect()
        {
            this.Tablet?.disconnect();
        }

        public override void Connect()
        {
            IErrorCode errorCode = this.Tablet.usbConnect(this.Device, false);

            LoggingMediator.Log(string.Format("WacomSignaturePad: usbConnect() returned error code: {0}. Message - {1}",
                errorCode.value, errorCode.message), LogEventType.Information);

            // Any non-zero code is logged with its category, message and value, then raised as a
            // plain Exception carrying the same three lines.
            if (errorCode.value != 0)
            {
                string category = string.Format("Category - {0}", errorCode.category);
                string message = string.Format("Message - {0}", errorCode.message);
                string value = string.Format("Value - {0}", errorCode.value);
                LoggingMediator.Log(
                    string.Format("WacomSignaturePad: {0}{1}{2}{3}{4}", category, Environment.NewLine, message, Environment.NewLine, value),
                    LogEventType.Information);
                throw new Exception(string.Format("{0}{1}{2}{3}{4}", category, Environment.NewLine, message, Environment.NewLine, value));
            }
        }

        public override bool IsConnected()
        {
            // Returns false when no tablet was created, as happens when InitializeDevice found no
            // device.
            if (this.Tablet == null)
            {
                return false;
            }
            return this.Tablet.isConnected();
        }
        #endregion


        #region Display

        public override void ClearDisplay()
        {
            // Rewrites the last converted screen held in BitmapData, discards all stroke data,
            // notifies listeners and resets the press state, so the next pen-down starts fresh.
            this.SubmittedSignature = null;
            this.Tablet.writeImage((byte)this.EncodingMode, this.BitmapData);
            this.PenData.Clear();
            this.ConvertedPenData.Clear();
            this.SignatureDisplay.Clear();
            this.SignatureDisplayChanged?.Invoke(this, new EventArgs());
            this.IsDown = 0;
        }

        public override void ClearClicked(object sender, EventArgs e)
        {
            // After the base handler runs, the stroke lists are emptied and the drawing is
            // restarted. Closing the context and calling RenderOpen again replaces the visual's
            // content, so earlier strokes are dropped and only the background, or a white
            // rectangle, remains.
            base.ClearClicked(sender, e);

            this.PenData.Clear();
            this.ConvertedPenData.Clear();
            this.SignatureDisplay.Clear();

            // The work runs on the context's dispatcher, because WPF objects may only be used on
            // the thread that owns them. Nothing happens when no drawing context has been opened.
            this.DrawingContext?.Dispatcher?.Invoke(() =>
            {
                this.DrawingContext.Close();
                this.DrawingContext = this.DrawingVisual.RenderOpen();

                if (this.SignaturePadBackgroundImage != null)
                {
                    if (this.SignaturePadBackgroundImage.CanFreeze)
                    {
                        this.SignaturePadBackgroundImage.Freeze();
                    }
                    this.DrawingContext.DrawImage(this.SignaturePadBackgroundImage, new Rect(0.0d, 0.0d, this.DisplayWidth, this.DisplayHeight));
                }
                else
                {
                    System.Windows.Media.Brush whiteBrush = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("White"));
                    this.DrawingContext.DrawRectangle(whiteBrush, this.Pen, new Rect(0.0d, 0.0d, this.DisplayWidth, this.DisplayHeight));
                }
            }
            );
        }


        public override void NextClicked(object sender, EventArgs e)
        {
            // Stroke data is cleared after the base handler, so the next page starts with empty
            // lists.
            base.NextClicked(sender, e);
            this.PenData.Clear();
            this.ConvertedPenData.Clear();
            this.SignatureDisplay.Clear();
        }

        public override void DisplayImage(byte[] image = null)
        {
            // Inking is switched off while an image is shown; DisplaySignatureForm switches it
            // back on.
            this.Tablet.setInkingMode((int)WacomInkingMode.OFF);
            this.PrepareBitmapAndGraphics();
            Image img = null;
            if (image == null)
            {
                // With no bytes given, SDMain.jpg from the application's base directory is shown.
                img = Image.FromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SDMain.jpg"));
            }
            else
            {
                using (MemoryStream ms = new MemoryStream(image))
                {
                    using (Image streamImage = Image.FromStream(ms))
                    {
                        // The copy lets the stream close while the image stays usable.
                        img = new Bitmap(streamImage);
                    }
                }
            }
            this.Graphics.DrawImage(img, new Rectangle(0, 0, DisplayWidth, DisplayHeight));
            // The drawn Bitmap is flattened to the pad's native data and written to the tablet,
            // which also clears stored pen data.
            this.ConvertBitmapToDeviceNativeFormat();
            this.WriteToTablet(this.BitmapData);
        }

        public override void DisplaySignatureForm(StrokeCollection signatureDisplay, string savePathJpegger, bool isForward = true, bool redisplay = false)
        {
            LoggingMediator.Log("DisplaySignatureForm: start in .dll", LogEventType.Information);
            base.DisplaySignatureForm(signatureDisplay, savePathJpegger, isForward, redisplay);
            // Each form gets a fresh render target, visual and open drawing context at the pad's
            // screen size and 96 dpi, made after the base class has prepared the form. OnPenData
            // draws its strokes into this context.
            this.RenderTargetBitmap = new RenderTargetBitmap(DisplayWidth, DisplayHeight, 96d, 96d, PixelFormats.Pbgra32);
            this.DrawingVisual = new DrawingVisual();
            this.DrawingContext = this.DrawingVisual.RenderOpen();

            // The background is the current SignaturePadBackgroundImage, frozen when possible so
            // it can be drawn on the context's thread; otherwise a white rectangle outlined with
            // Pen is used.
            if (this.SignaturePadBackgroundImage != null)
            {
                if (this.SignaturePadBackgroundImage.CanFreeze)
                {
                    this.SignaturePadBackgroundImage.Freeze();
                }
                this.DrawingContext.DrawImage(this.SignaturePadBackgroundImage, new Rect(0.0d, 0.0d, this.DisplayWidth, this.DisplayHeight));
            }
            else
            {
                System.Windows.Media.Brush whiteBrush = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("White"));
                this.DrawingContext.DrawRectangle(whiteBrush, this.Pen, new Rect(0.0d, 0.0d, this.DisplayWidth, this.DisplayHeight));
            }

            // Turn inking on, otherwise we won't see anything that the signer signs
            this.Tablet.setInkingMode((byte)WacomInkingMode.ON);
            this.ConvertBitmapToDeviceNativeFormat();
            this.WriteToTablet(this.BitmapData);
            LoggingMediator.Log("DisplaySignatureForm: end in .dll", LogEventType.Information);
        }

        protected override void PrepareBitmapAndGraphics()
        {
            base.PrepareBitmapAndGraphics();
            // Single-bit text rendering keeps every text pixel fully on or off, matching the 1-bit
            // EncodingMode sent to writeImage.
            this.Graphics.TextRenderingHint = TextRenderingHint.SingleBitPerPixel;
        }
        /// <summary>
        /// Writes to tablet.
        /// </summary>
        /// <param name="bitmapData">The bitmap data.</param>
        private void WriteToTablet(byte[] bitmapData, bool clearPenData = true)
        {
            // clearPenData defaults to true, so showing a new screen normally discards collected
            // samples; DisplayThankYou passes false to keep them.
            this.Tablet.writeImage((byte)this.EncodingMode, bitmapData);
            if (clearPenData)
            {
                this.PenData.Clear();
                this.ConvertedPenData.Clear();
            }
        }
        #endregion

        #region Pen Data

        /// <summary>
        /// Handles each pen sample from the tablet. The point is mapped to screen pixels and then
        /// checked against Buttons in order. ButtonPressed is the 1-based index of the first button
        /// that contains the point, or 0 when none does.
        /// </summary>
        public void OnPenData(IPenData penData)
        {
            System.Windows.Point pt = this.TabletToScreen(penData);

            // determine if a button is being clicked
            int ButtonPressed = 0; //nonbutton
            for (int i = 0; i < Buttons.Count; i++)
            {
                if (Buttons[i].Bounds.Contains((int)pt.X, (int)pt.Y))
                {
                    ButtonPressed = i + 1; //button1, button2, button3, etc
                    break;
                }
            }

            // IsDown
            //
            // 0 = initial
            // -1 = non-button clicked ( signature area )
            // 1, 2, 3, etc = button clicked
            if (penData.sw != 0) // if the pen is on the screen
            {
                // The press state is latched on the first pen-down sample of a contact, and later
                // samples do not change it. A stroke that starts in the signature area therefore
                // stays a stroke even when it crosses a button, and only such contacts store
                // samples.
                if (this.IsDown == 0)
                {
                    if (ButtonPressed > 0)
                        this.IsDown = ButtonPressed;
                    else
                        this.IsDown = -1;
                }

                if (this.IsDown == -1)
                {
                    this.PenData.Add(penData);
                    this.ConvertedPenData.Add(pt);
                }
            }
            else  // if the pen is off the screen, perform a click if needed
            {
                // On lift after any contact, the button under the lift point is clicked unless its
                // text is "Cancel", whichever area the contact began in. IsDown then returns to 0.
                if (this.IsDown != 0) //if pen down > 0 ( and now we are not down, a click occurred ) or otherwise we were not down, but still want to finish out the signature/pendata
                {
                    if ((ButtonPressed > 0) && (Buttons[ButtonPressed - 1].Text != "Cancel") )
                    {
                        Buttons[ButtonPressed - 1].PerformClick();
                    };
                    IsDown = 0;
                }

                // The lift sample is appended only when samples are already stored, which closes
                // the stroke so its last segment can be drawn. A lift with nothing stored adds
                // nothing.
                if (this.PenData.Count != 0)
                {
                    this.PenData.Add(penData);
                    this.ConvertedPenData.Add(pt);
                }
            }

            // Example: after pen-down samples A and B, B sits at index 1, so the segment from A to
            // B is drawn. A segment is drawn when either end had the pen down, which includes the
            // closing lift sample. When pt was not stored, LastIndexOf finds an earlier equal
            // point or returns -1, and -1 draws nothing.
            int index = this.ConvertedPenData.LastIndexOf(pt);

            if (index > 0 && (this.PenData[index - 1].sw > 0 || this.PenData[index].sw > 0))
            {
                // Drawn on the context's dispatcher; a failure, such as a context that has already
                // been closed, is logged rather than raised.
                this.DrawingContext?.Dispatcher?.Invoke(() =>
                {
                    try
                    {
                        this.DrawingContext?.DrawLine(this.Pen, this.ConvertedPenData[index - 1],
                            this.ConvertedPenData[index]);
                    }
                    catch (Exception ex)
                    {
                        LoggingMediator.Log("WacomSignaturePad: There was an error trying to draw a line.  Chances are good that OK was pressed while this was still running, which would cause the DrawingContext to be disposed and no longer accessible.", ex, LogEventType.Exception);
                    }
                }
                );
            }
        }

        public System.Drawing.PointF TabletToClient(IPenData penData)
        {
            // Maps tablet units onto a fixed 400 by 300 area. With tabletMaxX 9600, x 4800 gives
            // 200.
            return new System.Drawing.PointF((penData.x * 400f) / Capability.tabletMaxX, (penData.y * 300f) / Capability.tabletMaxY);
        }

        private System.Windows.Point TabletToScreen(IPenData penData)
        {
            // Maps tablet units onto the pad's screen pixels, forming the product before the float
            // division. With screenWidth 800 and tabletMaxX 9600, x 4800 gives 4800 × 800 / 9600 =
            // 400.
            return new System.Windows.Point((double)(penData.x * (uint)Capability.screenWidth / (float)Capability.tabletMaxX), (double)(penData.y * (uint)Capability.screenHeight / (float)Capability.tabletMaxY));
        }
        #endregion

        /// <summary>
        /// Helper method to convert an image into the native format for this pad
        /// </summary>
        private void ConvertBitmapToDeviceNativeFormat()
        {
            //convert/resize the image to the device format.
            IProtocolHelper helper = new ProtocolHelper();
            using (MemoryStream ms = new MemoryStream())
            {
                // The Bitmap is encoded as PNG and fitted to the pad's screen by resizeAndFlatten.
                // The result is kept in BitmapData, which ClearDisplay later writes again.
                this.Bitmap.Save(ms, ImageFormat.Png);
                this.BitmapData = helper.resizeAndFlatten(ms.ToArray(), 0, 0, (uint)this.Bitmap.Width, (uint)this.Bitmap.Height, this.Capability.screenWidth, this.Capability.screenHeight, false, Scale.Scale_Fit, 0, 0);
                helper = null;
            }
        }


        /// <summary>
        /// Closes the Signature Pad Device
        /// </summary>
        public override void CloseDevice()
        {
            // Disconnect is skipped when no tablet exists; Dispose runs in either case.
            if (this.Tablet != null)
            {
                this.Disconnect();
            }
            this.Dispose();
        }


        #region Rendering

        public System.Drawing.Bitmap GetImage(bool useBackground = false)
        {
            System.Drawing.Bitmap retVal = null;
            // Renders the visual into the render target on its dispatcher, encodes the result as
            // BMP and loads it into a GDI bitmap. Returns null when no render target exists.
            this.RenderTargetBitmap?.Dispatcher?.Invoke(() =>
            {
                this.RenderTargetBitmap.Render(this.DrawingVisual);

                using (MemoryStream ms = new MemoryStream())
                {
                    var encoder = new BmpBitmapEncoder() { Frames = { BitmapFrame.Create(this.RenderTargetBitmap) } };
                    encoder.Save(ms);
                    retVal = new System.Drawing.Bitmap(ms);
                }
            }
            );
            return retVal;
        }

        public override void SaveImage()
        {
            try
            {
                // The same rendered image feeds both base save methods. Each error type is logged
                // separately, and none reaches the caller.
                var img = GetImage();
                SaveSignatureImage(img);

                this.SaveSignatureImageWithText(img, 1);
            }
            catch (ArgumentNullException ae)
            {
                LoggingMediator.Log("WacomSignaturePad: Argument Null Exception", ae, LogEventType.Exception);
            }
            catch (System.Runtime.InteropServices.ExternalException ex)
            {
                LoggingMediator.Log("WacomSignaturePad: An error occured while saving the image.  Please ensure that paths being passed are correct.", ex, LogEventType.Exception);
            }
            catch (Exception ex)
            {
                LoggingMediator.Log("WacomSignaturePad: An error occured while saving the image", ex, LogEventType.Exception);
            }
        }

        public override void DisplayThankYou()
        {
            // The message is centred in a white, display-sized bitmap through StringFormat
            // alignment, then flattened and written without clearing pen data.
            this.ThankYouBitmap = new Bitmap(DisplayWidth, DisplayHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics textGraphics = Graphics.FromImage(this.ThankYouBitmap);
            textGraphics.Clear(System.Drawing.Color.White);
            TextBox tBox = new TextBox() { Bounds = new Rectangle(0, 0, DisplayWidth, DisplayHeight), Text = this.ThankYouMessage };
            StringFormat stringFormat = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            textGraphics.DrawString(tBox.Text, this.Font, System.Drawing.Brushes.Black, tBox.Bounds, stringFormat);
            IProtocolHelper helper = new ProtocolHelper();
            byte[] bitmapData = null;
            using (MemoryStream ms = new MemoryStream())
            {
                this.ThankYouBitmap.Save(ms, ImageFormat.Png);
                bitmapData = helper.resizeAndFlatten(ms.ToArray(), 0, 0, (uint)this.Bitmap.Width, (uint)this.Bitmap.Height, this.Capability.screenWidth, this.Capability.screenHeight, false, Scale.Scale_Fit, 0, 0);
                helper = null;
            }

            this.WriteToTablet(bitmapData, false);

            // Closing the drawing context finishes the visual's content before GetImage renders
            // it, so the captured image holds the background and every stroke drawn so far.
            this.DrawingContext?.Dispatcher?.Invoke(() =>
            {

                this.DrawingContext.Close();
            }
            );

            // Here the rendered drawing always becomes SubmittedSignature, with no check that any
            // stroke was made.
            this.SubmittedSignature = this.GetImage(true);
            this.SignatureWasSubmitted = true;
            //Now, repaint the SignaturePadBackgroundImage
            IntPtr hBitmap = this.SubmittedSignature.GetHbitmap();
            // The GDI handle is turned into a frozen BitmapSource and listeners are notified. The
            // finally block releases the handle even when this fails.
            try
            {
                this.SignaturePadBackgroundImage = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                this.SignaturePadBackgroundImage.Freeze();
                this.OnSignaturePadBackgroundImageChanged(this, new EventArgs());
            }
            catch (Exception ex)
            {
                LoggingMediator.Log("WacomSignaturePad: An error occurred while trying to update the Signature Pad Background Image", ex, LogEventType.Exception);
            }
            finally
            {
                SignaturePad.DeleteObject(hBitmap);
            }
        }
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Provide for Disposing/Cleaning up this sig pad
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Runs once. The lists are emptied and released, WPF rendering objects are dropped and
            // the GDI bitmaps are disposed. Device and Tablet are only set to null, so any
            // disconnect must happen first, as CloseDevice does it.
            if (!disposedValue)
            {
                if (disposing)
                {
                    //we have to make sure to Dispose of all the objects that we may create when a signature pad
                    //is in use to avoid memory leaks

                    this.PenData.Clear();
                    this.PenData = null;
                    this.ConvertedPenData.Clear();
                    this.ConvertedPenData = null;
                    this.Pen = null;
                    this.DrawingVisual = null;
                    this.DrawingContext = null;
                    this.RenderTargetBitmap = null;
                    this.SignaturePadBackgroundImage = null;
                    if (this.SubmittedSignature != null)
                    {
                        this.SubmittedSignature.Dispose();
                        this.SubmittedSignature = null;
                    }

                    if (this.ThankYouBitmap != null)
                    {
                        this.ThankYouBitmap.Dispose();
                        this.ThankYouBitmap = null;
                    }

                    if (Bitmap != null)
                    {
                        this.Bitmap.Dispose();
                        this.Bitmap = null;
                    }

                    if (Device != null)
                    {
                        this.Device = null;
                    }

                    if (this.Tablet != null)
                    {
                        this.Tablet = null;
                    }


                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// Disposes the signature pad
        /// </summary>
        public override void Dispose()
        {
            Dispose(true);
        }

        #endregion
    }
}
