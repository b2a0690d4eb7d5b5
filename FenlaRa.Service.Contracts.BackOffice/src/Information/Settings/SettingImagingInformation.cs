namespace FenlaRa.Service.Contracts.BackOffice.Information.Settings
{
    using System.Runtime.Serialization;

    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// setting imaging information
    /// </summary>
    public class SettingImagingInformation : BaseInformation
    {
        /// <summary>
        /// Gets or sets a value indicating whether [allow buy picture access].
        /// </summary>
        [DataMember]
        public bool AllowBuyPictureAccess { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow sell picture access].
        /// </summary>
        [DataMember]
        public bool AllowSellPictureAccess { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow tag picture access].
        /// </summary>
        [DataMember]
        public bool AllowTagPictureAccess { get; set; }

        /// <summary>
        /// Gets or sets the capture program path.
        /// </summary>
        [DataMember]
        public string CaptureProgramPath { get; set; }

        /// <summary>
        /// Gets or sets the viewer program path.
        /// </summary>
        [DataMember]
        public string ViewerProgramPath { get; set; }

        /// <summary>
        /// Gets or sets the document camera.
        /// </summary>
        [DataMember]
        public string DocumentCamera { get; set; }

        /// <summary>
        /// Gets or sets the identification camera.
        /// </summary>
        [DataMember]
        public string IdentificationCamera { get; set; }

        /// <summary>
        /// Gets or sets the camera PDF.
        /// </summary>
        [DataMember]
        public string CameraPdf { get; set; }

        /// <summary>
        /// Gets or sets the close ticket camera.
        /// </summary>
        [DataMember]
        public string CloseTicketCamera { get; set; }

        /// <summary>
        /// Gets or sets the pay ticket camera.
        /// </summary>
        [DataMember]
        public string PayTicketCamera { get; set; }

        /// <summary>
        /// Gets or sets the customer face image camera.
        /// </summary>
        [DataMember]
        public string CustomerFaceImageCamera { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether [mobile pictures enabled].
        /// </summary>
        [DataMember]
        public bool MobilePicturesEnabled { get; set; }

        /// <summary>
        /// Gets or sets the mobile pictures camera.
        /// </summary>
        [DataMember]
        public string MobilePicturesCamera { get; set; }

        /// <summary>
        /// Gets or sets the mobile pictures directory.
        /// </summary>
        [DataMember]
        public string MobilePicturesDirectory { get; set; }

        /// <summary>
        /// Gets or sets the form PDF directory.
        /// </summary>
        /// <value>
        /// The form PDF directory.
        /// </value>
        [DataMember]
        public string FormPdfDirectory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [does cashier camera pause].
        /// </summary>
        [DataMember]
        public bool DoesCashierCameraPause { get; set; }
    }
}
