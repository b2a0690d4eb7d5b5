/*
 * Supplies the display text for the imaging settings screen as read-only string properties. Each
 * getter asks Helper.GetTextOptionsText for the text under one TextBindingName member, so the text
 * is looked up on every read and nothing is cached here. Most labels pair by name with a property
 * of ImagingModel, for example AllowBuyPictureAccessLabel with AllowBuyPictureAccess and
 * PauseCashierCameraLabel with DoesCashierCameraPause. BrowseLabel and CameraInformationLabel have
 * no such partner.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    /// <summary>
    /// Not derived from ViewModelLite and raises no change notifications, so a bound view gets the
    /// text current when it reads each property.
    /// </summary>
    public class ImagingLabels
    {
        /// <summary>
        /// Adding a label means adding a matching TextBindingName member and a getter of this same
        /// form.
        /// </summary>
        public string AllowBuyPictureAccessLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AllowBuyPictureAccessLabel); }
        }


        public string AllowSellPictureAccessLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AllowSellPictureAccessLabel); }
        }


        public string AllowTagPictureAccessLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AllowTagPictureAccessLabel); }
        }


        public string CaptureProgramPathLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CaptureProgramPathLabel); }
        }


        public string ViewerProgramPathLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ViewerProgramPathLabel); }
        }


        public string DocumentCameraLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DocumentCameraLabel); }
        }


        public string IdentificationCameraLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IdentificationCameraLabel); }
        }


        public string CameraPdfLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CameraPdfLabel); }
        }


        public string CloseTicketCameraLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CloseTicketCameraLabel); }
        }


        public string PayTicketCameraLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PayTicketCameraLabel); }
        }


        public string CustomerFaceImageCameraLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CustomerFaceImageCameraLabel); }
        }


        public string MobilePicturesEnabledLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.MobilePicturesEnabledLabel); }
        }


        public string MobilePicturesCameraLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.MobilePicturesCameraLabel); }
        }


        public string MobilePicturesDirectoryLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.MobilePicturesDirectoryLabel); }
        }


        public string FormPdfDirectoryLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FormPdfDirectoryLabel); }
        }


        /// <summary>
        /// Unlike the others, this label's key is TextBindingName.Browse, not a name ending in
        /// Label.
        /// </summary>
        public string BrowseLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Browse); }
        }


        public string CameraInformationLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CameraInformationLabel); }
        }

        /// <summary>
        /// Labels the DoesCashierCameraPause setting, whose name does not follow the label's own.
        /// </summary>
        public string PauseCashierCameraLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PauseCashierCameraLabel); }
        }
    }
}
