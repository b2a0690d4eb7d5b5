/*
 * Runs a signature capture screen. The user draws on an InkCanvas bound to Signature, and "Accept
 * Signature" renders the strokes and a disclaimer TextBlock to two PNG-encoded files under
 * ComputerSettings.SignaturePath. CombineBitmap reads those files back and stacks the disclaimer
 * above the signature in one BMP byte array. SaveSignature then deletes the two files, writes the
 * bytes to the temp folder, keeps them in SignatureImage and uploads them through the service.
 * After a successful upload, a Jpegger camera call runs, and only if that succeeds is Success set
 * and the view closed. SetCurrentControl must have stored the canvas in Ink before accepting,
 * because rendering starts from Ink.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Controls;
using CODE.Framework.Wpf.Mvvm;
using Point = System.Windows.Point;

namespace FenlaRa.Client.BackOffice.Wpf.Models
{

  public class MobileSignatureViewModel: ViewModel, IViewModelExtended
  {
    /// <summary>
    /// True only when a receipt number was supplied; it is handed to Jpegger.JpeggerCamera after
    /// the upload.
    /// </summary>
    private readonly bool _isPay;
    private readonly JpeggerCameraCaptureInformation _captureInfo;
    private readonly long _receiptNumber;
    private readonly long _ticketNumber;
    
    public MobileSignatureViewModel(string disclaimer, long ticketnbr=-1, long receiptnbr=-1, JpeggerCameraCaptureInformation captureInfo=null)
    {
      _captureInfo = captureInfo;
      SignaturePath = ComputerSettings.SignaturePath + "//MobileSignature.jpg";
      // The -1 default becomes ticket 0, but the receipt number below keeps -1 when none is given.
      _ticketNumber = ticketnbr == -1 ? 0 : ticketnbr;

      if (receiptnbr != -1)
      {
        _isPay = true;
      }
      _receiptNumber = receiptnbr;

      Disclaimer = disclaimer;

      // Accept only saves and uploads; the view closes later, from the upload callback, and only
      // after both the upload and the camera call succeed.
      Actions.Add(new ViewAction("Accept Signature", false, (a, o) =>
      {
        SaveSignature();
      }));

      Actions.Add(new ViewAction("Clear", false, (a, o) =>
      {
        // Assigning a new collection goes through the notifying setter, so the bound canvas shows
        // empty.
        Signature = new StrokeCollection();
      }));
      
      Actions.Add(new ViewAction("Skip", false, (a, o) =>
      {
        Skip = true;
        // Closes without saving anything; the caller can read Skip to tell this apart from
        // Success.
        Controller.CloseViewForModel(this);
      }));

      Actions.Add(new ViewAction("Cancel", false, (a, o) =>
      {
        this.Cancel();
      }));

      // Expects EventCommandParameters whose Sender is the InkCanvas; anything else is ignored.
      SetCurrentControl = new ViewAction("Set Current Control", false, (a, o) =>
      {
        var parameters = o as EventCommandParameters;
        if (parameters == null)
          return;

        var ink = parameters.Sender as InkCanvas;
        if (ink == null)
          return;

        // SaveSignature renders from this stored canvas.
        Ink = ink;

        // Pushes the canvas strokes back to the bound source so Signature matches what is drawn.
        var strokesBinding = ink.GetBindingExpression(InkCanvas.StrokesProperty);
        if (strokesBinding != null)
          strokesBinding.UpdateSource();
      });
    }
    public string SignaturePath;
    public byte[] SignatureImage;
    public bool Skip;
    public bool Success;
    public ViewAction SetCurrentControl { get; set; }
    public ViewAction SetDisclaimerControl { get; set; }

    /// <summary>
    /// Builds a new TextBlock on every read (Segoe UI, size 36, wrapping), which SaveSignature maps
    /// into its render copy.
    /// </summary>
    public TextBlock DisclaimerBlock
    {
      get
      {
        return new TextBlock
        {
          Text = Disclaimer,
          FontFamily = new System.Windows.Media.FontFamily("Segoe UI"),
          FontSize = 36,
          TextWrapping = TextWrapping.Wrap
        };
      }
    }

    public InkCanvas Ink { get; set; }

    public string Disclaimer { get; set; }

    private StrokeCollection _signature = new StrokeCollection();

    public StrokeCollection Signature
    {
      get { return _signature; }
      set
      {
        _signature = value;
        NotifyChanged(()=>Signature);
      }
    }

    public ImageBrush SignTemplate
    {
      get
      {
        return new ImageBrush(new BitmapImage(new Uri(@"pack://application:,,,/Images/SignHere.jpg")));
      }
    }


    public bool IsCancel { get; set; }

    /// <summary>
    /// Rendering failures show a message and clear the strokes. A CombineBitmap failure returns
    /// before any file is deleted or uploaded.
    /// </summary>
    private void SaveSignature()
    {
      if (Signature == null)
      {
        return;
      }

      var fileLocation = ComputerSettings.SignaturePath + @"\Signature.jpg";
      var fileLocationDisclaimer = ComputerSettings.SignaturePath + @"\MobileDisclaimer.jpg";
      var transferFileLocation = Path.GetTempPath() + "MobileSignature.jpg";

      byte[] retBytes;

      try
      {
        //create new inkCanvas and textblock that are connected and mapped to old objects
        var ink2 = new InkCanvas();
        var disclaimer2 = new TextBlock();

        // Rendering uses these mapped copies rather than the on-screen objects.
        Mapper.Map(Ink, ink2);
        Mapper.Map(DisclaimerBlock, disclaimer2);

        ink2.Background = new SolidColorBrush(Colors.White);

        // Get the size of the mapped strokeCollection.
        var strokeBounds = ink2.Strokes.GetBounds();
        // The disclaimer wraps to the width of the drawn strokes, so the two images are about
        // equally wide; strokes 400 units wide make the text wrap at 400.
        disclaimer2.Width = strokeBounds.Width;

        // Measure and Arrange give the detached TextBlock a layout size, which RenderTargetBitmap
        // needs before it can draw anything.
        disclaimer2.Measure(new System.Windows.Size(double.PositiveInfinity,
          double.PositiveInfinity));

        var nRect = new Rect(new System.Windows.Size(
          disclaimer2.DesiredSize.Width,
          disclaimer2.DesiredSize.Height));
        disclaimer2.Arrange(nRect);

        // At 96 DPI one pixel equals one device-independent unit, so stroke bounds map directly
        // onto pixel coordinates for the crop.
        var ink = new RenderTargetBitmap((int)ink2.ActualWidth,
          (int)ink2.ActualHeight, 96, 96, PixelFormats.Default);

        var disclaimer = new RenderTargetBitmap((int)disclaimer2.DesiredSize.Width,
          (int)disclaimer2.DesiredSize.Height, 96, 96, PixelFormats.Default);

        ink.Render(ink2);
        disclaimer.Render(disclaimer2);

        // Trims the blank canvas around the strokes; bounds (12.7, 30.2, 200.9, 80.5) truncate to
        // the rect (12, 30, 200, 80).
        var cropRect = new Int32Rect((int)strokeBounds.TopLeft.X,
          (int)strokeBounds.TopLeft.Y,
          (int)strokeBounds.Width,
          (int)strokeBounds.Height);

        //Create bitmaps of the mapped strokeCollection and disclaimer text block
        var croppedBmp = new CroppedBitmap(ink, cropRect);

        var encoder = new PngBitmapEncoder();
        var disclaimerEncoder = new PngBitmapEncoder();

        encoder.Frames.Add(BitmapFrame.Create(croppedBmp));
        disclaimerEncoder.Frames.Add(BitmapFrame.Create(disclaimer));

        // FileMode.Create overwrites any file left from an earlier signature.
        using (var fileStream = new FileStream(fileLocation, FileMode.Create))
        {
          encoder.Save(fileStream);
          fileStream.Close();
        }

        using (var fileStream1 = new FileStream(fileLocationDisclaimer, FileMode.Create))
        {
          disclaimerEncoder.Save(fileStream1);
          fileStream1.Close();
        }
      }
      catch (Exception)
      {
        Classes.Helpers.MessageBoxHelper.Show("Error saving signature. Check save directory and retry.");
        Signature = new StrokeCollection();
        return;
      }

      // CombineBitmap reads back the two files just written, so it must run after both saves.
      retBytes = CombineBitmap();

      if (retBytes == null)
      {
        return;
      }

      // The intermediate files are removed only after the combined image exists.
      File.Delete(fileLocation);
      File.Delete(fileLocationDisclaimer);

      File.WriteAllBytes(transferFileLocation, retBytes);

      SignatureImage = retBytes;

      UploadSignature(retBytes);
    }

    /// <summary>
    /// A null service reply is replaced by a populated null response, so the callback can always
    /// read Success.
    /// </summary>
    private static MobileJpeggerPictureUploadResponse MobileJpeggerPictureUpload(MobileJpeggerPictureUploadRequest request)
    {
      var response = new ServiceHelper().Call(s => s.MobileJpeggerPictureUpload(request)) as MobileJpeggerPictureUploadResponse;
      return response ?? ServiceHelper.PopulateNullResponse<MobileJpeggerPictureUploadResponse>();
    }

    private void UploadSignature(byte[] arr)
    {
      if(arr == null)
        return;

      var imglist = new System.Collections.Generic.List<byte[]> { arr };

      // The upload runs in the background; the callback runs afterwards with the model shown as
      // Loading meanwhile.
      AsyncWorker.Execute(
        () => MobileJpeggerPictureUpload(new MobileJpeggerPictureUploadRequest
        {
          IsSignature = true,
          ImageBatchDirectory = ComputerSettings.SignaturePath,
          ImageBatch = imglist
        }),
        response =>
        {
          if (response.Success)
          {
            // Without supplied capture info, a default record tagged "SIGNATURE" is built from the
            // yard's Jpegger settings and this ticket and receipt.
            var captureInfo = _captureInfo ?? new JpeggerCameraCaptureInformation
            {
              SpecifyJpeggerTable = "Images",
              CameraName = ComputerSettings.SignatureCamera,
              IpAddress = YardOptions.JpeggerIpAddress,
              IpPort = YardOptions.JpeggerIpPort,
              TicketNumber = _ticketNumber.ToString(),
              Location = YardOptions.JpeggerLocationCode,
              EventCode = "SIGNATURE",
              ReceiptNumber = _receiptNumber
            };

            // On a camera failure the view stays open with Success false, so the user can retry.
            if(!Jpegger.JpeggerCamera(captureInfo, _isPay, false))
            {
              Success = false;
              FenlaRa.Client.BackOffice.Wpf.Classes.Helpers.MessageBoxHelper.Show("Failure sending mobile signature to Jpegger");
              return;
            }

            Success = true;
            Controller.CloseViewForModel(this);
            return;
          }

          // On an upload failure the service's failure text is shown and the view stays open.
          FenlaRa.Client.BackOffice.Wpf.Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);

        }, this, ModelStatus.Loading);
    }

    public byte[] CombineBitmap()
    {
      try
      {
        var img = Classes.Helper.GetImageFromFile(ComputerSettings.SignaturePath + @"\MobileDisclaimer.jpg");
        var img1 = Classes.Helper.GetImageFromFile(ComputerSettings.SignaturePath + @"\Signature.jpg");

        // The canvas is as wide as the wider image and as tall as both plus a 20 px gap; a 400x100
        // disclaimer and a 300x80 signature give 400x200.
        var dest = new Bitmap(Math.Max(img.Width, img1.Width), img.Height + img1.Height + 20);
        using (var gfx = Graphics.FromImage(dest))
        {
          gfx.Clear(System.Drawing.Color.White);
          // The disclaimer is drawn at the top and the signature starts 20 px below it. For a 100
          // px disclaimer, the signature begins at y=120.
          gfx.DrawImage(img, 0, 0);
          gfx.DrawImage(img1, 0, img.Height + 20);
        }

        // The result is BMP-encoded even though the source files are PNG data.
        var outImg = CODE.Framework.Core.Utilities.Extensions.ImageExtensions.ToByteArray(dest, ImageFormat.Bmp);
        dest.Dispose();
        return outImg;
      }
      catch (Exception)
      {
        // Returning null tells SaveSignature to stop before deleting files or uploading.
        Classes.Helpers.MessageBoxHelper.Show("Failed to create bitmap");
        return null;
      }
    }
  }
}
