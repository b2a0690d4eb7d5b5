/*
 * Lays out pages of disclaimer text, buttons and a signature box on a GDI+ bitmap for a signature
 * pad, turns that bitmap into a frozen WPF image, and saves crops of the signed area.
 * DisplaySignatureForm takes the next or previous page from the static StringParser, builds the
 * text box, signature rectangle and buttons, and hands them to DrawControls, which renders them
 * and raises SignaturePadBackgroundImageChanged. Button clicks lead back into the class: Next
 * calls DisplaySignatureForm again, Clear calls the subclass's ClearDisplay, and OK shows the
 * thank-you, saves and raises SignatureSubmitted. All layout is in sevenths of DisplayHeight, so
 * DisplayWidth and DisplayHeight must be set before anything is drawn. Paging state lives in
 * StringParser and is shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace FenlaRa.Devices
{
    /// <summary>
    /// Base for signature pads: lays out pages of disclaimer text, buttons and the signature box on
    /// a bitmap, and saves the signature crops.
    /// </summary>
    public abstract class SignaturePad : ISignaturePad, IDevice, IDisposable
    {
        #region Properties

        public string Name { get; set; }
        public DeviceType Type { get; set; }
        public bool Active { get; set; }
        public string SavePath { get; set; }
        public string SavePathJpegger { get; set; }

        /// <summary>
        /// Rebuilt for each page by CreateButtons; the first entry also sets the font size used for
        /// all text.
        /// </summary>
        protected List<Button> Buttons { get; set; }
        /// <summary>
        /// Supplied by the caller and kept only so NextClicked can pass it back into
        /// DisplaySignatureForm.
        /// </summary>
        protected System.Windows.Ink.StrokeCollection SignatureDisplay { get; set; }
        public virtual event EventHandler<EventArgs> SignatureDisplayChanged;

        protected TextBox TextBox { get; set; }
        protected Rectangle SignatureRectangle { get; set; }
        protected Bitmap Bitmap { get; set; }
        protected Bitmap ThankYouBitmap { get; set; }
        protected Graphics Graphics { get; set; }
        protected Font Font { get; set; }

        /// <summary>
        /// Pixel size of the pad; every layout rectangle and the 400x300 client mapping divide by
        /// or scale from these.
        /// </summary>
        public virtual int DisplayWidth { get; set; }
        public virtual int DisplayHeight { get; set; }

        /// <summary>
        /// Replaced as a whole and frozen on each redraw.
        /// </summary>
        protected System.Windows.Media.Imaging.BitmapSource SignaturePadBackgroundImage { get; set; }
        protected System.Windows.Media.Imaging.BitmapSource SignatureImage { get; set; }

        public Bitmap SubmittedSignature { get; set; }

        public virtual event EventHandler<EventArgs> SignaturePadBackgroundImageChanged;

        public virtual bool SignatureWasSubmitted { get; set; }

        public string FilenameWithoutText { get { return "sig_without_text.jpg"; } }
        public string FilenameWithText { get { return "sig_with_text.jpg"; } }

        protected string ThankYouMessage { get { return "Thank you for signing!"; } }

        #endregion Properties

        #region Events
        
        /// <summary>
        /// Raised only when both DisplayThankYou and SaveImage return without throwing.
        /// </summary>
        public virtual event EventHandler<EventArgs> SignatureSubmitted;

        #endregion Events

        #region Methods

        /// <summary>
        /// DisplayWidth and DisplayHeight start at 0, so a subclass must set them before the first
        /// draw; otherwise CreateButton divides by zero. Bitmap stays null until the first
        /// DrawControls.
        /// </summary>
        public SignaturePad()
        {
            Name = string.Empty;
            Type = DeviceType.SignaturePad;
            Active = false;
            Buttons = new List<Button>();
            TextBox = new TextBox();
            SignatureRectangle = new Rectangle();
            Bitmap = null;
        }

        public abstract void InitializeDevice();
        public abstract void CloseDevice();
        public abstract void Connect();
        public abstract void Disconnect();
        public abstract bool IsConnected();

        /// <summary>
        /// Returns a new list, so adding or removing entries does not change Buttons; the Button
        /// entries themselves are the same ones that are drawn.
        /// </summary>
        public virtual List<Button> GetButtons()
        {
            List<Button> lstSignatureButtons = new List<Button>();
            foreach (var button in Buttons)
            {
                lstSignatureButtons.Add(button);
            }

            return lstSignatureButtons;
        }

        public virtual System.Windows.Media.Imaging.BitmapSource GetSignaturePadBackgroundImage()
        {
            return SignaturePadBackgroundImage;
        }

        public virtual System.Windows.Media.Imaging.BitmapSource GetSignatureImage()
        {
            return SignatureImage;
        }
        
        /// <summary>
        /// Forward shows the next page and adds the signature box on the last one; backward shows
        /// the previous page with a Next button only.
        /// </summary>
        public virtual void DisplaySignatureForm(System.Windows.Ink.StrokeCollection signatureDisplay, string savePathJpegger, bool isForward = true, bool redisplay = false)
        {
            // Temp path is always reset here; the JPEG path comes from the caller.
            SavePath = Path.GetTempPath();
            SavePathJpegger = savePathJpegger;
            SignatureDisplay = signatureDisplay;
            if (isForward)
            {
                // Arguments are evaluated left to right, so GetNextPage advances the index before
                // IsLastPage is read. Example: with 3 pages and index 1, page 2 is returned and
                // IsLastPage is true, which gives the signature box and Clear/OK.
                CreateTextBox(StringParser.GetNextPage(), StringParser.IsLastPage);

                if (StringParser.IsLastPage)
                {
                    CreateSignatureRectangle();
                }

                CreateButtons(StringParser.IsLastPage);
            }
            else
            {
                // Passes false directly, so the text box gets the tall 6/7 layout and a single
                // Next button.
                CreateTextBox(StringParser.GetPreviousPage(), false);
                CreateButtons(false);
            }

            // IsLastPage is read again here; after stepping back it is false, so a
            // SignatureRectangle left over from the last page is kept but not drawn.
            DrawControls(StringParser.IsLastPage);
        }

        /// <summary>
        /// Null or empty text is ignored, which leaves the existing pages and the current page
        /// index unchanged.
        /// </summary>
        public virtual void SetDisclaimerText(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // The setter re-splits the text and rewinds paging, so the next forward
                // DisplaySignatureForm shows the first page.
                StringParser.Text = text;
            }
        }

        /// <summary>
        /// The integer math multiplies before dividing. Example: at height 700 the text area is 300
        /// on the signature page and 600 otherwise.
        /// </summary>
        protected virtual void CreateTextBox(string text, bool isSignaturePage)
        {
            // Signature page uses the top 3/7 for text; other pages use 6/7. The bottom 1/7 always
            // holds the buttons.
            var height = isSignaturePage ? DisplayHeight * 3 / 7 : (DisplayHeight * 6 / 7);

            this.TextBox = new TextBox
            {
                Text = text,
                Bounds = new Rectangle(0, 0, DisplayWidth, height)
            };
        }

        /// <summary>
        /// At height 700 the box runs from y 300 to y 600, so it ends exactly where the button row
        /// starts.
        /// </summary>
        protected virtual void CreateSignatureRectangle()
        {
            // Box spans from 3/7 to 6/7 of the height, between the text and the buttons.
            SignatureRectangle = new Rectangle(0, DisplayHeight * 3 / 7, DisplayWidth, DisplayHeight * 3 / 7);
        }

        /// <summary>
        /// Example at width 640: each slot is 213 pixels wide, and 1 pixel on the right is unused.
        /// </summary>
        protected virtual void CreateButtons(bool isSignaturePage)
        {
            // Three equal button slots. Next uses the left slot; Clear and OK use middle and
            // right.
            var buttonWidth = DisplayWidth / 3;
            var buttonY = DisplayHeight * 6 / 7;
            // Taken as the remainder so the buttons reach the bottom edge even when 6/7 truncates.
            // Example: height 480 gives buttonY 411 and height 69.
            var buttonHeight = DisplayHeight - buttonY;

            // Buttons persists across pages, so without this the previous page's buttons would
            // still be drawn and still be hit-tested.
            Buttons.Clear();

            if (isSignaturePage)
            {
                CreateClearButton(buttonWidth, buttonY, buttonWidth, buttonHeight);
                CreateOKButton(2 * buttonWidth, buttonY, buttonWidth, buttonHeight);
            }
            else
            {
                CreateNextButton(0, buttonY, buttonWidth, buttonHeight);
            }
        }

        protected virtual void CreateClearButton(int x, int y, int width, int height)
        {
            var clearButton = CreateButton(x, y, width, height, "Clear", ClearClicked);

            Buttons.Add(clearButton);
        }

        protected virtual void CreateOKButton(int x, int y, int width, int height)
        {
            var okButton = CreateButton(x, y, width, height, "OK", OkClicked);
            
            Buttons.Add(okButton);
        }

        protected virtual void CreateNextButton(int x, int y, int width, int height)
        {
            var nextButton = CreateButton(x, y, width, height, "Next", NextClicked);

            Buttons.Add(nextButton);
        }

        protected virtual Button CreateButton(int x, int y, int width, int height, string text, EventHandler clickEvent)
        {
            // ClientBounds rescales the pixel bounds into a fixed 400x300 space with integer
            // division. Example: at 640x480 the OK button (426, 411, 213, 69) becomes (266, 256,
            // 133, 43).
            return new Button
            {
                Bounds = new Rectangle(x, y, width, height),
                ClientBounds = new Rectangle(x * 400 / DisplayWidth, y * 300 / DisplayHeight, width * 400 / DisplayWidth, height * 300 / DisplayHeight),
                Text = text,
                Click = clickEvent
            };
        }

        /// <summary>
        /// Thank-you is shown before saving; any failure in either is logged rather than thrown,
        /// and then the submitted event is not raised.
        /// </summary>
        public virtual void OkClicked(object sender, EventArgs e)
        {
            try
            {
                DisplayThankYou();
                SaveImage();
                SignatureSubmitted?.Invoke(this, new EventArgs());
            }
            catch (Exception exc)
            { 
                CODE.Framework.Core.Utilities.LoggingMediator.Log("Error displaying thank you screen", exc, CODE.Framework.Core.Utilities.LogEventType.Error);
            }
        }

#pragma warning disable RCS1163, IDE0060
        /// <summary>
        /// Failures in the subclass's ClearDisplay are logged, so a click never throws out of here.
        /// </summary>
        public virtual void ClearClicked(object sender, EventArgs e)
        {
            try
            {
                ClearDisplay();
            }
            catch (Exception exc)
            {
                CODE.Framework.Core.Utilities.LoggingMediator.Log("Error clearing the signature pad display", exc, CODE.Framework.Core.Utilities.LogEventType.Error);
            }
        }

        public virtual void NextClicked(object sender, EventArgs e)
        {
            // Always moves forward one page and reuses the stored strokes and JPEG path; SavePath
            // is reset to the temp path again.
            DisplaySignatureForm(SignatureDisplay, SavePathJpegger, true, false);
        }
#pragma warning restore RCS1163, IDE0060

        protected virtual void DrawControls(bool isLastPage)
        {
            // Font needs the buttons, so CreateButtons must run first; Buttons[0] must exist.
            PrepareBitmapAndGraphics();
            CreateFont();

            DrawButtons();
            // Drawn after the buttons on the same white bitmap; they do not overlap because the
            // text box stops at 6/7 of the height.
            DrawTextBox();

            if (isLastPage)
            {
                DrawSignatureRectangle();
            }

            // The Graphics is disposed each draw and rebuilt by PrepareBitmapAndGraphics next
            // time.
            Graphics.Dispose();

            UpdateSignaturePadBackgroundImage();
        }

        /// <summary>
        /// Frees the GDI bitmap handle that GetHbitmap creates.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public void UpdateSignaturePadBackgroundImage()
        {
            // GetHbitmap creates a GDI handle that must be freed with DeleteObject whether or not
            // the conversion works.
            IntPtr intPtr = Bitmap.GetHbitmap();
            try
            {
                // Int32Rect.Empty converts the whole bitmap, and no palette is passed.
                SignaturePadBackgroundImage = Imaging.CreateBitmapSourceFromHBitmap(intPtr, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                // Frozen so UI threads can use it.
                SignaturePadBackgroundImage.Freeze();

                // Raised only after a successful conversion and freeze, so listeners never get a
                // half-built image.
                OnSignaturePadBackgroundImageChanged(this, new EventArgs());
            }
            catch (Exception e)
            {
                CODE.Framework.Core.Utilities.LoggingMediator.Log("SignaturePad: An error occurred while trying to update the Signature Pad Background Image", e, CODE.Framework.Core.Utilities.LogEventType.Error);
            }
            finally
            {
                DeleteObject(intPtr);
            }
        }

        public void OnSignaturePadBackgroundImageChanged(object sender, EventArgs e)
        {
            SignaturePadBackgroundImageChanged?.Invoke(sender, e);
        }

        protected virtual void PrepareBitmapAndGraphics()
        {
            // A new bitmap is made for each draw, so nothing from the previous page remains. A new
            // 32bpp ARGB bitmap starts transparent, which is why it is cleared to white.
            Bitmap = new Bitmap(DisplayWidth, DisplayHeight, PixelFormat.Format32bppArgb);
            Graphics = Graphics.FromImage(Bitmap);
            Graphics.Clear(Color.White);
        }

        protected virtual void CreateFont()
        {
            // Font height is one 3.2th of the button height; for a 60-pixel button, 18.75 pixels.
            Font = new Font(FontFamily.GenericSansSerif, (Buttons[0].Bounds.Height / 3.2f), GraphicsUnit.Pixel);
        }

        protected virtual void DrawButtons()
        {
            // Centers the label both ways inside each button rectangle.
            var format = new StringFormat()
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center,
            };

            foreach (var button in Buttons)
            {
                Graphics.DrawRectangle(Pens.Black, button.Bounds);
                Graphics.DrawString(button.Text, Font, Brushes.Black, button.Bounds, format);
            }
        }

        protected virtual void DrawTextBox()
        {
            // Near/Near puts the text at the top-left; DrawString wraps it inside the bounds and
            // clips anything that overflows.
            var format = new StringFormat()
            {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Near
            };
            
            Graphics.DrawString(this.TextBox.Text, Font, Brushes.Black, this.TextBox.Bounds, format);
        }

        protected virtual void DrawSignatureRectangle()
        {
            Graphics.DrawRectangle(Pens.Black, SignatureRectangle);

            // The caption is placed 10 pixels in from the top-left corner of the signature box.
            Graphics.DrawString("Please sign on the line below.", Font, Brushes.Black, 10, DisplayHeight * 3 / 7 + 10);
            // Signature line sits at 5.5/7 of the height, inset by 20 pixels per side.
            Graphics.DrawLine(Pens.Black, 20, (int)(DisplayHeight * 5.5 / 7), DisplayWidth - 20, (int)(DisplayHeight * 5.5 / 7));
            
            // The X uses its own fixed 40-pixel font. Its position comes from overridable getters,
            // so subclasses can move it without changing the line.
            Graphics.DrawString("X", new Font(FontFamily.GenericSansSerif, 40, GraphicsUnit.Pixel), Brushes.Black, GetSignatureXPositionX(), GetSignatureXPositionY());
        }

        protected virtual float GetSignatureXPositionX()
        {
            return 25;
        }

        protected virtual float GetSignatureXPositionY()
        {
            // At height 700 this gives 480, above the signature line drawn at 550.
            return (float)(DisplayHeight * 4.8 / 7);
        }

        /// <summary>
        /// The crop size comes from SignatureRectangle, which stays empty until a signature page
        /// has been laid out; a zero-sized Bitmap throws, so this needs the last page to have been
        /// shown.
        /// </summary>
        public virtual void SaveSignatureImage(Bitmap image)
        {
            // Crops just the signature box from the captured image at the same 3/7 offset.
            Bitmap resultImage = new Bitmap(SignatureRectangle.Width, SignatureRectangle.Height);
            using (var g = Graphics.FromImage(resultImage))
            {
                g.DrawImage(image, new Rectangle(0, 0, resultImage.Width, resultImage.Height),
                    new Rectangle(0, DisplayHeight * 3 / 7, resultImage.Width, resultImage.Height),
                    GraphicsUnit.Pixel);
            }

            try
            {
                // Only IOException is handled; the bitmap is always disposed.
                resultImage.Save(Path.Combine(SavePathJpegger, FilenameWithoutText), ImageFormat.Jpeg);
            }
            catch (IOException exc)
            {
                // The failure is logged and the user is notified with the path. Exceptions other
                // than IOException reach the caller.
                CODE.Framework.Core.Utilities.LoggingMediator.Log(String.Format("SignaturePad: Error connecting to the save path: {0} {1} {2}", SavePathJpegger, Environment.NewLine, exc.Message));
                CODE.Framework.Wpf.Mvvm.Controller.Notification(string.Format("Error connecting to the save path: {0}", SavePathJpegger));
            }
            finally
            {
                resultImage.Dispose();
            }
        }

        public virtual void SaveSignatureImageWithText(Bitmap image, int dimensionMultiplier = 1)
        {
            // HasPreviousPage depends on the current page index, not on the page count, so a
            // single-page text keeps the plain DisplayHeight canvas.
            var signaturePadHeight = 0f;

            // From the second page on, height grows by 3/7 of the display per page. Example: 3
            // pages at height 700 gives 700 + 900 = 1600.
            if(StringParser.HasPreviousPage)
            {
                signaturePadHeight = DisplayHeight + DisplayHeight * (StringParser._parsedStrings.Count * 3f/7f);
            }
            else
            {
                signaturePadHeight = DisplayHeight;
            }

            // Convert.ToInt32 rounds to the nearest integer. Example: 2 pages at height 480 give
            // 480 + 411.43, which becomes 891.
            Bitmap resultImage = new Bitmap(DisplayWidth, Convert.ToInt32(signaturePadHeight));

            using (var g = Graphics.FromImage(resultImage))
            {
                // A new bitmap starts transparent, so the canvas is filled white before the text
                // is drawn.
                g.FillRectangle(new SolidBrush(Color.White), 0, 0, DisplayWidth, signaturePadHeight);

                RectangleF rectf = new RectangleF(1, 1, DisplayWidth, signaturePadHeight);
                
                // Draws the full disclaimer, not the paged text; the signature crop is pasted over
                // the bottom 3/7.
                g.DrawString(StringParser.Text, Font, Brushes.Black, rectf);

                // The destination y is the total height minus DisplayHeight*3/7, so the crop sits
                // flush with the bottom edge. Because it is drawn after the text, it covers any
                // text in that band. Example: 1600 at height 700 puts it at y 1300 to 1600.
                g.DrawImage(image, new Rectangle(0, Convert.ToInt32(signaturePadHeight) - DisplayHeight * 3 / 7, SignatureRectangle.Width, SignatureRectangle.Height),
                    new Rectangle(0, DisplayHeight * 3 / 7, SignatureRectangle.Width, SignatureRectangle.Height),
                    GraphicsUnit.Pixel);

                g.Flush();
            }
            try
            {
                // No format is given, so the encoding is not fixed as JPEG despite the .jpg name.
                resultImage.Save(Path.Combine(SavePathJpegger, FilenameWithText));
            }
            catch (IOException exc)
            {
                // Handled the same way as in SaveSignatureImage: only IOException is caught, and
                // the bitmap is disposed in every case.
                CODE.Framework.Core.Utilities.LoggingMediator.Log(String.Format("SignaturePad: Error connecting to the save path: {0} {1} {2}", SavePathJpegger, Environment.NewLine, exc.Message));
                CODE.Framework.Wpf.Mvvm.Controller.Notification(string.Format("Error connecting to the save path: {0}", SavePathJpegger));
            }
            finally
            {
                resultImage.Dispose();
            }
        }

        /// <summary>
        /// Device-specific hooks. ClearClicked calls ClearDisplay and OkClicked calls
        /// DisplayThankYou and SaveImage, each inside a try that logs exceptions from overrides.
        /// </summary>
        public abstract void ClearDisplay();
        public abstract void DisplayImage(byte[] image = null);
        public abstract void DisplayThankYou();
        public abstract void SaveImage();
        public abstract void Dispose();

        #endregion Methods
    }
}
