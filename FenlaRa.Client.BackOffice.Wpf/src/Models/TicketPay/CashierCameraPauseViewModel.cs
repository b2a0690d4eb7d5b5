/*
 * Drives a cashier camera pause screen that shows a live camera feed and lets the cashier either
 * take a picture or use a configured standard image, raising PictureCaptured or
 * StandardImageCaptured respectively. The constructor loads the caption texts, creates the live
 * feed and starts it if a camera is configured, then builds the three ViewActions; closing the
 * view stops the feed. Visibility setters also notify related visibility properties so bound
 * controls refresh together. StopLiveFeed and ResumeLiveFeed switch between a paused state showing
 * only the resume button and the live state with both capture buttons, and a constructor flag
 * makes either capture close the view.
 */
using System;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;


namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
  public class CashierCameraPauseViewModel : ViewModel
  {
    private string _caption;
    private string _description;
    private Visibility _submittedImageVisiblity;
    private Visibility _liveFeedVisibility;
    private Visibility _standardImageVisiblity;
    private Visibility _resumeLiveFeedButtonVisibility;
    private Visibility _standardImageButtonVisibility;
    private Visibility _takePictureButtonVisibility;
    private byte[] _submittedImage;
    /// <summary>
    /// Set once in the constructor; when true, TakePicture and StandardImage close the view right
    /// after firing their event.
    /// </summary>
    private bool _closeOnImageCapture;

    public CashierCameraPauseViewModel( bool closeOnImageCapture = false )
    {
      _closeOnImageCapture = closeOnImageCapture;

      InitializeData();
      LoadActions();
      // Stops the camera whenever the view closes; uses ?. because LiveFeedViewModel is a public
      // settable property and may have been set to null.
      Closing += ( sender, args ) =>
      {
        this.LiveFeedViewModel?.Stop();
      };
    }

    private void InitializeData()
    {
      Caption = FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText( TextBindingName.Id1389_cashierCameraPause_caption );
      Description = FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText( TextBindingName.Id1390_cashierCameraPause_description );
      // Only these two start collapsed; the live feed, standard image and both capture buttons
      // start visible because their fields hold default(Visibility), which is Visible.
      SubmittedImageVisibility = Visibility.Collapsed;
      ResumeLiveFeedButtonVisibility = Visibility.Collapsed;
      LiveFeedViewModel = new Camera.LiveFeedViewModel( true );
      LoadLiveFeed();
    }

    // Load CustomerFaceImageCamera settings and see if it is assigned.
    private void LoadLiveFeed()
    {
      var customerFaceImageCamera = FenlaRa.Client.BackOffice.Wpf.Classes.ComputerSettings.CustomerFaceImageCamera;
      // With no camera configured the feed is not started and IsCameraAssigned keeps its current
      // value; nothing here ever resets it to false.
      if (string.IsNullOrEmpty( customerFaceImageCamera )) return;
      IsCameraAssigned = true;
      LiveFeedViewModel.Start( customerFaceImageCamera );
    } 


    public string Caption
    {
      get { return _caption; }
      set
      {
        _caption = value;
        NotifyChanged( "Caption" );
      }
    }

    public string Description
    {
      get { return _description; }
      set
      {
        _description = value;
        NotifyChanged( "Description" );
      }
    }

    /// <summary>
    /// Set to true by the matching command and never reset in this class, so a listener can read
    /// which capture path ran.
    /// </summary>
    public bool StandardImagePressed { get; set; }

    public bool TakePicturePressed { get; set; }

    public string StandardImageLabel
    {
      get
      {
        return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText( TextBindingName.Id1943_StandardImage );
      }
    }

    public string TakePictureLabel
    {
      get
      {

        return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText( TextBindingName.Id1391_cashierCameraPause_takePicture );
      }
    }

    public string LiveFeedLabel
    {
      get
      {

        return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText( TextBindingName.Id1746_KioskPayTicketImageCapture_liveFeed );
      }
    }
    /// <summary>
    /// Besides the image itself, the setter re-notifies both panel visibilities so views re-read
    /// them when the picture changes.
    /// </summary>
    public byte[] SubmittedImage
    {
      get { return _submittedImage; }
      set
      {
        _submittedImage = value;
        NotifyChanged( "SubmittedImage" );
        NotifyChanged( "SubmittedImageVisibility" );
        NotifyChanged( "LiveFeedVisibility" );
      }
    }
    /// <summary>
    /// Created with true in InitializeData before LoadLiveFeed calls Start on it, so LoadLiveFeed
    /// depends on that order.
    /// </summary>
    public Camera.LiveFeedViewModel LiveFeedViewModel { get; set; }
    public bool IsCameraAssigned { get; set; }

    public Visibility SubmittedImageVisibility
    {
      get { return _submittedImageVisiblity; }
      set
      {
        _submittedImageVisiblity = value;
        NotifyChanged( "SubmittedImageVisibility" );
        NotifyChanged( "LiveFeedVisibility" );

      }
    }
    public Visibility LiveFeedVisibility
    {
      get { return _liveFeedVisibility; }
      set
      {
        _liveFeedVisibility = value;
        NotifyChanged( "LiveFeedVisibility" );
        NotifyChanged( "SubmittedImageVisibility" );
        NotifyChanged( "StandardImageVisibility" );
      }
    }

    public Visibility StandardImageVisibility
    {
      get
      {
        // The yard option overrides the stored value: while it is off, this always reads
        // Collapsed, yet the setter still stores the value so it applies once the option is on.
        if ( !FenlaRa.Client.BackOffice.Wpf.Classes.YardOptions.UseStandardImageForPayTicket )
          return Visibility.Collapsed;
        return _standardImageVisiblity;
      }
      set
      {
        _standardImageVisiblity = value;
        NotifyChanged( "StandardImageVisibility" );
        NotifyChanged( "LiveFeedVisibility" );
        NotifyChanged( "SubmittedImageVisibility" );
      }
    }


    public Visibility ResumeLiveFeedButtonVisibility
    {
      get { return _resumeLiveFeedButtonVisibility; }
      set
      {
        _resumeLiveFeedButtonVisibility = value;
        NotifyChanged( "ResumeLiveFeedButtonVisibility" );
      }
    }

    public Visibility StandardImageButtonVisibility
    {
      get
      {

        // Gated by the same yard option as StandardImageVisibility, so the standard image button
        // never shows while standard images are disabled.
        if ( !FenlaRa.Client.BackOffice.Wpf.Classes.YardOptions.UseStandardImageForPayTicket )
          return Visibility.Collapsed;
        return _standardImageButtonVisibility;
      }
      set
      {
        _standardImageButtonVisibility = value;
        NotifyChanged( "StandardImageButtonVisibility" );
      }
    }
    public Visibility TakePictureButtonVisibility
    {
      get { return _takePictureButtonVisibility; }
      set
      {
        _takePictureButtonVisibility = value;
        NotifyChanged( "TakePictureButtonVisibility" );
      }
    }

    public ViewAction TakePictureCommand { get; set; }
    public ViewAction StandardImageCommand { get; set; }
    public ViewAction ResumeLiveFeedCommand { get; set; }

    public event EventHandler<EventArgs> PictureCaptured;
    public event EventHandler<EventArgs> StandardImageCaptured;

    /// <summary>
    /// Each command captions itself with the localized label and calls the private handler below,
    /// ignoring both lambda arguments.
    /// </summary>
    private void LoadActions()
    {
      StandardImageCommand = new ViewAction( StandardImageLabel,
        false, ( a, o ) => StandardImage() );

      TakePictureCommand = new ViewAction( TakePictureLabel,
        false, ( a, o ) => TakePicture() );
      ResumeLiveFeedCommand = new ViewAction( LiveFeedLabel,
        false, ( a, o ) => ResumeLiveFeed() );
    }

    /// <summary>
    /// No frame is read here and SubmittedImage is left unchanged; the method only records the
    /// press, fires the event and optionally closes.
    /// </summary>
    private void TakePicture()
    {
      TakePicturePressed = true;
      PictureCaptured.Fire( this, new System.EventArgs() );
      if ( _closeOnImageCapture )
      {
        CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel( this );
      }
    }

    /// <summary>
    /// Sets the three button visibilities in one call; StopLiveFeed passes (Collapsed, Collapsed,
    /// Visible) and ResumeLiveFeed passes the reverse.
    /// </summary>
    public void SetButtonVisibilities( Visibility standardImageButton, Visibility takePictureButton, Visibility resumeLiveFeedButton )
    {
      StandardImageButtonVisibility = standardImageButton;
      TakePictureButtonVisibility = takePictureButton;
      ResumeLiveFeedButtonVisibility = resumeLiveFeedButton;
    }

    /// <summary>
    /// Leaves only the resume button visible; LiveFeedVisibility itself is not changed here.
    /// </summary>
    public void StopLiveFeed()
    {
      LiveFeedViewModel.Stop();
      StandardImageVisibility = Visibility.Collapsed;
      SetButtonVisibilities( Visibility.Collapsed, Visibility.Collapsed, Visibility.Visible );
    }

    /// <summary>
    /// LoadLiveFeed restarts the camera only if one is configured, but the live panel is shown
    /// either way; the submitted image is cleared first so the old picture does not remain visible.
    /// </summary>
    private void ResumeLiveFeed()
    {
      LoadLiveFeed();
      SubmittedImage = null;
      LiveFeedVisibility = Visibility.Visible;
      StandardImageVisibility = Visibility.Visible;
      SubmittedImageVisibility = Visibility.Collapsed;
      SetButtonVisibilities( Visibility.Visible, Visibility.Visible, Visibility.Collapsed );
    }
    /// <summary>
    /// Stops the camera and shows the configured standard image as the submitted image; the button
    /// visibilities are left as they were.
    /// </summary>
    private void StandardImage()
    {
      LiveFeedViewModel.Stop();
      SubmittedImage = FenlaRa.Client.BackOffice.Wpf.Classes.YardOptions.StandardImageForPayTicketImage;
      LiveFeedVisibility = Visibility.Collapsed;
      StandardImageVisibility = Visibility.Collapsed;
      SubmittedImageVisibility = Visibility.Visible;
      StandardImagePressed = true;
      StandardImageCaptured.Fire( this, new System.EventArgs() );
      if ( _closeOnImageCapture )
      {
        CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel( this );
      }
    }

  }
}
