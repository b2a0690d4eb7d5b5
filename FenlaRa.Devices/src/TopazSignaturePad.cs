/*
 * Drives a Topaz LCD signature tablet through one SigPlusNET control held in a static field.
 * InitializeDevice turns the tablet on, clears it and connects, and connecting reads the LCD size.
 * DisplaySignatureForm and DrawControls paint the base class's Bitmap to the LCD and register
 * rectangle hotspots for Clear, OK and Next. A DispatcherTimer polls those hotspots every 200 ms
 * and calls the matching handler. DisplayThankYou keeps the ink as SubmittedSignature when any
 * points exist, publishes it as a frozen BitmapSource and shows a centred message, and SaveImage
 * writes that image, or a fresh capture, through the base save methods.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using Topaz;

namespace FenlaRa.Devices
{
    /// <summary>
    /// Provides access to a Topaz signature tablet
    /// </summary>
    public class TopazSignaturePad : SignaturePad
    {
        #region Data Members

        /// <summary>
        /// The Topaz SigPlusNET control that is used to interact with the tablet
        /// </summary>
        public static SigPlusNET SigPlusNet;

        /// <summary>
        /// Used for handling Pen events, particularly those performed on the buttons ( Next, Clear, OK )
        /// </summary>
        private DispatcherTimer PenTimer;

        /// <summary>
        /// Track whether Dispose has been called.
        /// </summary>
        private bool disposedValue;
        #endregion

        #region Properties
        /// <summary>
        /// Filled by SetSize from the tablet's own LCD parameters, or set to 320 when they cannot
        /// be read; every refresh, window and thank-you layout call reads it.
        /// </summary>
        public override int DisplayWidth { get; set; }

        /// <summary>
        /// Height counterpart of DisplayWidth; it is 240 on the fallback paths.
        /// </summary>
        public override int DisplayHeight { get; set; }
        #endregion


        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public TopazSignaturePad()
        {
            this.Name = "TopazSignaturePad";
            // Text limits for this pad; the Wacom pad sets 950 and 500 instead.
            StringParser.MaxCharacters = 550;
            StringParser.MaxCharactersSignature = 400;
            // SigPlusNet is static, so constructing a pad replaces whatever control an earlier
            // instance held, and every instance then works through this one.
            TopazSignaturePad.SigPlusNet = new SigPlusNET();
        }

        #endregion


        #region Init Sig Pad
        /// <summary>
        /// Performs initialization and setup
        /// </summary>
        public override void InitializeDevice()
        {
            // The tablet is switched on before clearing. Connect runs last, and Connect is where
            // SetSize fills DisplayWidth and DisplayHeight.
            TopazSignaturePad.SigPlusNet.SetTabletState((int)TabletState.TABLET_ON);
            this.ClearDisplay();
            this.Connect();
        }

        /// <summary>
        /// Sets the size of the LCD display
        /// </summary>
        private void SetSize()
        {
            // The sizes come from fields inside SigPlusNET, reached by reflection along the chain
            // Tab, TabletParams, LCDXSize and LCDYSize; the binding flags search only non-public
            // instance fields.
            try
            {
                var bindingFlags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                var fiTab = TopazSignaturePad.SigPlusNet.GetType().GetField("Tab", bindingFlags);
                if (fiTab != null)
                {
                    object tab = fiTab.GetValue(TopazSignaturePad.SigPlusNet);
                    var fiTabletParams = tab.GetType().GetField("TabletParams", bindingFlags);
                    if (fiTabletParams != null)
                    {
                        object tabletParams = fiTabletParams.GetValue(tab);
                        var fiX = tabletParams.GetType().GetField("LCDXSize",
                            bindingFlags);
                        var fiY = tabletParams.GetType().GetField("LCDYSize",
                            bindingFlags);

                        // Both fields must be found. The early return skips the fallback below, so
                        // on this path the control's own Width and Height are left as they were.
                        if (fiX != null && fiY != null)
                        {
                            this.DisplayWidth = (int)fiX.GetValue(tabletParams);
                            this.DisplayHeight = (int)fiY.GetValue(tabletParams);
                            return;
                        }
                    }
                }

                // Reached when any link of the chain is missing: the size falls back to 320 by 240
                // and the control is sized to match.
                this.DisplayWidth = 320;
                this.DisplayHeight = 240;
                TopazSignaturePad.SigPlusNet.Width = DisplayWidth;
                TopazSignaturePad.SigPlusNet.Height = DisplayHeight;

            }
            catch (Exception)
            {
                // Any failure also falls back to 320 by 240, such as a field value that is not a
                // boxed int and so fails the cast. Here, unlike the path above, the control's own
                // Width and Height are not set.
                this.DisplayWidth = 320;
                this.DisplayHeight = 240;
            }
        }

        public override void Connect()
        {
            // SetSize runs first because the LCDRefresh below uses DisplayWidth and DisplayHeight
            // as its extent.
            if (TopazSignaturePad.SigPlusNet != null)
            {
                // Sets the tablet size
                this.SetSize();

                // Activates the specified capture mode
                TopazSignaturePad.SigPlusNet.SetLCDCaptureMode((int)CaptureMode.LCD_CAPTURE_KEY_MODE_HW);

                // Sets the compression mode to Topaz default
                TopazSignaturePad.SigPlusNet.SetSigCompressionMode((int)CompressionMode.TOPAZ_COMPRESSION);

                // Refreshes the entire LCD with the background set over the entire area and clear the LCD
                TopazSignaturePad.SigPlusNet.LCDRefresh((byte)BgMode.BACKGROUND_SET_FILL_CLEAR, 0, 0, DisplayWidth, DisplayHeight);
            }
        }
        public override void Disconnect()
        {
            // Does nothing when the tablet reports no connection. Otherwise it erases the LCD,
            // resets the LCD and signature windows to a fixed 320 by 240 area, drops every
            // hotspot, stops capture and turns the tablet off.
            if (this.IsConnected() && TopazSignaturePad.SigPlusNet != null)
            {
                TopazSignaturePad.SigPlusNet.LCDRefresh((byte)BgMode.BACKGROUND_SET_FILL_ERASE, 0, 0, 320, 240);
                TopazSignaturePad.SigPlusNet.LCDSetWindow(0, 0, 320, 240);
                TopazSignaturePad.SigPlusNet.SetSigWindow((short)PreDefinedWindow.SIG_ONE, 0, 0, 320, 240);
                TopazSignaturePad.SigPlusNet.KeyPadClearHotSpotList();
                TopazSignaturePad.SigPlusNet.SetLCDCaptureMode((int)CaptureMode.LCD_CAPTURE_NONE);
                TopazSignaturePad.SigPlusNet.SetTabletState((int)TabletState.TABLET_OFF);
            }
        }

        public override bool IsConnected()
        {
            // Asks the tablet on each call; no state is cached.
            return TopazSignaturePad.SigPlusNet.TabletConnectQuery();
        }

        /// <summary>
        /// The LCD and tablet are cleared before the base class draws into Bitmap. That Bitmap then
        /// becomes the control's background and is also sent to the LCD.
        /// </summary>
        protected override void DrawControls(bool isLastPage)
        {
            TopazSignaturePad.SigPlusNet.LCDClear();
            TopazSignaturePad.SigPlusNet.ClearTablet();

            base.DrawControls(isLastPage);

            TopazSignaturePad.SigPlusNet.SetTabletState((int)TabletState.TABLET_ON);

            TopazSignaturePad.SigPlusNet.BackgroundImage = this.Bitmap;
            TopazSignaturePad.SigPlusNet.LCDSendGraphic((int)RawColor.COLOR_BLACK, (int)BgMode.BACKGROUND_SET_FILL_CLEAR, 0, 0, this.Bitmap);

            TopazSignaturePad.SigPlusNet.LCDRefresh((byte)BgMode.BACKGROUND_SET_FILL_CLEAR, 0, 0, DisplayWidth, DisplayHeight);
            TopazSignaturePad.SigPlusNet.SetLCDCaptureMode((int)CaptureMode.LCD_CAPTURE_KEY_MODE_HW);

            // A new timer is created and started on each call, after any earlier timer is stopped
            // here; button presses are found only by polling every 200 ms, because hardware
            // hotspots raise no events.
            if (this.PenTimer != null)
            {
                this.PenTimer.Tick -= this.PenTimer_Tick;
                this.PenTimer.Stop();
            }
            this.PenTimer = new DispatcherTimer();
            this.PenTimer.Tick += this.PenTimer_Tick;
            this.PenTimer.Interval = TimeSpan.FromMilliseconds(200);
            this.PenTimer.Start();
        }
        /// <summary>
        /// Each tick polls the three hotspots in turn. Next counts only while
        /// StringParser.IsLastPage is false, while Clear and OK are honoured on every page. If
        /// several hotspots report a press, more than one handler can run in a single tick.
        /// </summary>
        private void PenTimer_Tick(object sender, EventArgs e)
        {
            if (TopazSignaturePad.SigPlusNet != null)
            {
                if ((TopazSignaturePad.SigPlusNet.KeyPadQueryHotSpot((int)ButtonStates.BUTTON_NEXT_PRESSED) > 0) && (!StringParser.IsLastPage))
                {
                    // Stopping the timer for the handler and starting it again afterwards restarts
                    // the 200 ms interval from when the handler finishes, and capture is re-armed
                    // in key mode first.
                    this.PenTimer.Stop();
                    TopazSignaturePad.SigPlusNet.ClearSigWindow((int)PreDefinedWindow.SIG_ONE);
                    this.NextClicked(this, new EventArgs());
                    TopazSignaturePad.SigPlusNet.SetLCDCaptureMode((int)CaptureMode.LCD_CAPTURE_KEY_MODE_HW);
                    this.PenTimer.Start();
                }
                if (TopazSignaturePad.SigPlusNet.KeyPadQueryHotSpot((int)ButtonStates.BUTTON_CLEAR_PRESSED) > 0)
                {
                    this.PenTimer.Stop();
                    TopazSignaturePad.SigPlusNet.ClearSigWindow((int)PreDefinedWindow.SIG_ONE);
                    this.ClearClicked(this, new EventArgs());
                    TopazSignaturePad.SigPlusNet.SetLCDCaptureMode((int)CaptureMode.LCD_CAPTURE_KEY_MODE_HW);
                    this.PenTimer.Start();
                }
                if (TopazSignaturePad.SigPlusNet.KeyPadQueryHotSpot((int)ButtonStates.BUTTON_OK_PRESSED) > 0)
                {
                    this.PenTimer.Stop();
                    TopazSignaturePad.SigPlusNet.ClearSigWindow((int)PreDefinedWindow.SIG_ONE);
                    this.OkClicked(this, new EventArgs());
                    TopazSignaturePad.SigPlusNet.SetLCDCaptureMode((int)CaptureMode.LCD_CAPTURE_KEY_MODE_HW);
                    this.PenTimer.Start();
                }

                // Runs at the end of every tick, whether or not any hotspot reported a press.
                TopazSignaturePad.SigPlusNet.ClearSigWindow((int)PreDefinedWindow.SIG_ONE);
            }
        }

        #endregion

        #region Buttons

        protected override void CreateClearButton(int x, int y, int width, int height)
        {
            base.CreateClearButton(x, y, width, height);
            // The hotspot takes pad LCD coordinates, so the pad-relative rectangle is used as
            // given; each value is narrowed to short.
            Rectangle clearButtonRect = new Rectangle(x, y, width, height);
            TopazSignaturePad.SigPlusNet.KeyPadAddHotSpot((short)ButtonStates.BUTTON_CLEAR_PRESSED, (short)HotSpotTypes.HOTSPOT_RECTANGLE,
                (short)clearButtonRect.X, (short)clearButtonRect.Y, (short)clearButtonRect.Width, (short)clearButtonRect.Height);
        }

        protected override void CreateOKButton(int x, int y, int width, int height)
        {
            // Follows the Clear button's pattern. The hotspot id is the ButtonStates value that
            // PenTimer_Tick later queries, so each button's id must stay distinct.
            base.CreateOKButton(x, y, width, height);
            Rectangle okButtonRect = new Rectangle(x, y, width, height);
            TopazSignaturePad.SigPlusNet.KeyPadAddHotSpot((short)ButtonStates.BUTTON_OK_PRESSED, (short)HotSpotTypes.HOTSPOT_RECTANGLE,
                (short)okButtonRect.X, (short)okButtonRect.Y, (short)okButtonRect.Width, (short)okButtonRect.Height);
        }

        protected override void CreateNextButton(int x, int y, int width, int height)
        {
            // Next registers BUTTON_NEXT_PRESSED, which the tick ignores on the last page.
            base.CreateNextButton(x, y, width, height);
            Rectangle nextButtonRect = new Rectangle(x, y, width, height);
            TopazSignaturePad.SigPlusNet.KeyPadAddHotSpot((short)ButtonStates.BUTTON_NEXT_PRESSED, (short)HotSpotTypes.HOTSPOT_RECTANGLE,
                (short)nextButtonRect.X, (short)nextButtonRect.Y, (short)nextButtonRect.Width, (short)nextButtonRect.Height);
        }

        #endregion

        #region Display Signature Form

        protected override float GetSignatureXPositionX()
        {
            return 15; //x position for the signature line and X
        }

        protected override float GetSignatureXPositionY()
        {
            // Example: a 240-pixel-high LCD gives 240 × 4 / 7 ≈ 137.14 pixels.
            return (float)((DisplayHeight * 4.0) / 7.0); //4/7th down the screen
        }

        protected override void CreateFont()
        {
            // The size unit is pixels, so the text scales with LCD pixels rather than with points.
            this.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 13, GraphicsUnit.Pixel);
        }

        public override void ClearDisplay()
        {
            // Dropping the kept signature makes a following SaveImage read the ink from the tablet
            // instead. The LCD is then refreshed over the full display size.
            this.SubmittedSignature = null;

            TopazSignaturePad.SigPlusNet.BackgroundImage = null;
            TopazSignaturePad.SigPlusNet.ClearTablet();
            TopazSignaturePad.SigPlusNet.LCDRefresh((byte)BgMode.BACKGROUND_SET_FILL_CLEAR, 0, 0, DisplayWidth, DisplayHeight);
        }

        /// <summary>
        /// Displays the signature form.
        /// </summary>
        /// <param name="signatureDisplay">The signature display.</param>
        /// <param name="savePathJpegger">The save path.</param>
        /// <param name="isForward">forward?.</param>
        public override void DisplaySignatureForm(StrokeCollection signatureDisplay, string savePathJpegger, bool isForward = true, bool redisplay = false)
        {
            // The signature window is reset to the full display and earlier hotspots are dropped
            // before the base class builds the new form, so hotspots from a previous page do not
            // stay registered.
            TopazSignaturePad.SigPlusNet.SetSigWindow((short)PreDefinedWindow.SIG_ONE, 0, 0, (short)DisplayWidth, (short)DisplayHeight);
            TopazSignaturePad.SigPlusNet.KeyPadClearHotSpotList();
            base.DisplaySignatureForm(signatureDisplay, savePathJpegger, isForward, redisplay);
        }

        public override void DisplayImage(byte[] image = null)
        {
            // Stops button polling if a timer exists; this screen ends with capture in cancel mode
            // rather than key mode.
            this.PenTimer?.Stop();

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
                    using (Image src = Image.FromStream(ms))
                    {
                        // Copying into a new Bitmap lets both the stream and the decoded source be
                        // disposed; GDI+ otherwise needs the stream to stay open for the image's
                        // lifetime.
                        img = new Bitmap(src);
                    }
                }
            }

            // The image is stretched to the full display, whatever its aspect ratio.
            this.Graphics.DrawImage(img, new Rectangle(0, 0, DisplayWidth, DisplayHeight));
            TopazSignaturePad.SigPlusNet.BackgroundImage = this.Bitmap;

            TopazSignaturePad.SigPlusNet.LCDSendGraphic((int)RawColor.COLOR_BLACK, (int)BgMode.BACKGROUND_SET_FILL_CLEAR, 0, 0, this.Bitmap);
            TopazSignaturePad.SigPlusNet.LCDRefresh((byte)BgMode.BACKGROUND_SET_FILL_CLEAR, 0, 0, DisplayWidth, DisplayHeight);
            TopazSignaturePad.SigPlusNet.SetLCDCaptureMode((int)CaptureMode.LCD_CAPTURE_CANCEL_MODE);
        }

        protected override void DrawSignatureRectangle()
        {
            base.DrawSignatureRectangle();
            // Narrows the tablet's SIG_ONE capture window to the rectangle the base class uses,
            // with each coordinate narrowed to short.
            TopazSignaturePad.SigPlusNet.SetSigWindow((short)PreDefinedWindow.SIG_ONE, (short)this.SignatureRectangle.X, (short)this.SignatureRectangle.Y, (short)this.SignatureRectangle.Width, (short)this.SignatureRectangle.Height);
        }
        #endregion

        #region Image Handling
        public override void SaveImage()
        {
            try
            {
                Bitmap img = null;
                // A signature kept by DisplayThankYou is preferred. Otherwise the current ink is
                // rendered at display size after the background image is cleared. The same image
                // goes to both base save methods, plain first and then with text.
                if (this.SubmittedSignature != null)
                {
                    img = SubmittedSignature;
                }
                else
                {
                    TopazSignaturePad.SigPlusNet.BackgroundImage = null;
                    TopazSignaturePad.SigPlusNet.SetImageXSize(DisplayWidth);
                    TopazSignaturePad.SigPlusNet.SetImageYSize(DisplayHeight);
                    img = new Bitmap(TopazSignaturePad.SigPlusNet.GetSigImage());
                }

                this.SaveSignatureImage(img);

                this.SaveSignatureImageWithText(img, 1);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the caller gets no exception when a save
                // did not happen.
                LoggingMediator.Log("TopazSignaturePad: An error occurred while saving the image", ex, LogEventType.Exception);
            }
        }


        /// <summary>
        /// Displays a thank you message to the use once the process is complete
        /// </summary>
        public override void DisplayThankYou()
        {
            TopazSignaturePad.SigPlusNet.SetImageXSize(DisplayWidth);
            TopazSignaturePad.SigPlusNet.SetImageYSize(DisplayHeight);
            // The ink image is taken on every call, but it only becomes SubmittedSignature, with
            // SignatureWasSubmitted set, when the tablet holds at least one point.
            Bitmap img = new Bitmap(TopazSignaturePad.SigPlusNet.GetSigImage());
            if (TopazSignaturePad.SigPlusNet.NumberOfTabletPoints() > 0)
            {
                this.SubmittedSignature = img;
                this.SignatureWasSubmitted = true;
            }
            // GetHbitmap creates a GDI handle that must be released explicitly; the finally block
            // hands it to DeleteObject even when conversion or an event handler throws. Freezing
            // lets the BitmapSource be read from other threads.
            IntPtr hBitmap = img.GetHbitmap();
            try
            {
                this.SignaturePadBackgroundImage = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                this.SignaturePadBackgroundImage.Freeze();
                this.OnSignaturePadBackgroundImageChanged(this, new EventArgs());
            }
            catch (Exception ex)
            {
                LoggingMediator.Log("TopazSignaturePad: An error occurred while trying to update the Signature Pad Background Image", ex, LogEventType.Exception);
            }
            finally
            {
                SignaturePad.DeleteObject(hBitmap);
            }

            // Centring uses integer division. With a 320-pixel display and a message 100 pixels
            // wide, x = 160 − 50 = 110.
            int x = (DisplayWidth / 2) - (TopazSignaturePad.SigPlusNet.LCDStringWidth(this.Font, this.ThankYouMessage) / 2); //center the x position
            int y = (DisplayHeight / 2) - (TopazSignaturePad.SigPlusNet.LCDStringHeight(this.Font, this.ThankYouMessage) / 2); //center the y position
            // The message is drawn in black on a white, display-sized bitmap and sent to the LCD;
            // capture then switches to cancel mode.
            this.ThankYouBitmap = new Bitmap(DisplayWidth, DisplayHeight, PixelFormat.Format32bppArgb);
            Graphics tyGraphics = Graphics.FromImage(this.ThankYouBitmap);
            tyGraphics.Clear(System.Drawing.Color.White);
            tyGraphics.DrawString(this.ThankYouMessage, this.Font, System.Drawing.Brushes.Black, x, y );
            TopazSignaturePad.SigPlusNet.LCDSendGraphic((int)RawColor.COLOR_WHITE, (int)BgMode.BACKGROUND_SET_FILL_CLEAR, 0, 0, this.ThankYouBitmap);
            TopazSignaturePad.SigPlusNet.SetLCDCaptureMode((int)CaptureMode.LCD_CAPTURE_CANCEL_MODE);
        }


        #endregion

        #region IDisposable / Clean-Up Support
        /// <summary>
        /// Closes the Signature Pad Device
        /// </summary>
        public override void CloseDevice()
        {
            // Disconnect runs only while the shared control exists; Dispose follows in either
            // case.
            if (TopazSignaturePad.SigPlusNet != null)
            {
                this.Disconnect();
            }
            Dispose();
        }
        #endregion


        #region IDisposable Support
        /// <summary>
        /// Runs once, guarded by disposedValue. The timer is unhooked and stopped, and the static
        /// control is closed, disposed and set to null. Any other instance is then also left
        /// without a control until a new pad is constructed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (null != this.PenTimer)
                    {
                        this.PenTimer.Tick -= new EventHandler(this.PenTimer_Tick);
                        this.PenTimer.Stop();
                        this.PenTimer = null;
                    }
                    if (TopazSignaturePad.SigPlusNet != null)
                    {
                        TopazSignaturePad.SigPlusNet.Close();
                        TopazSignaturePad.SigPlusNet.Dispose();
                        TopazSignaturePad.SigPlusNet = null;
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
            this.Dispose(true);
        }
        #endregion
    }
}
