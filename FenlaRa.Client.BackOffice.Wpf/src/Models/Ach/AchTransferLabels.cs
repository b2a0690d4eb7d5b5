/*
 * Supplies the ACH transfer screen's captions as read-only string properties, each resolved by
 * passing one TextBindingName key to Helper.GetTextOptionsText. The class holds no fields, so
 * instances carry no state, need no setup and can be created or shared freely. Adding a caption
 * means adding one more getter with its key.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Ach {
    using Classes;
    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary>
    /// Captions for the ACH transfer screen. Each getter reads the text option every time it is
    /// called, so a caption is never cached and always reflects the current text options.
    /// </summary>
    public class AchTransferLabels {
        /// <summary>
        /// Most captions here, like this one, use a Nacha-prefixed key. A caller that stores a
        /// caption it has read keeps that old text, since only the getter itself rereads the
        /// option.
        /// </summary>
        public string CheckAccountLabel { get { return Helper.GetTextOptionsText(TextBindingName.NachaCheckAccountLabel); } }
        public string CurrentTransferLabel { get { return Helper.GetTextOptionsText(TextBindingName.NachaCurrentTransferLabel); } }
        public string EndCheckNumberLabel { get { return Helper.GetTextOptionsText(TextBindingName.NachaEndCheckNumberLabel); } }
        /// <summary>
        /// The date, password, port, user, yard and filter captions reuse shared text bindings
        /// instead of the Nacha-specific ones.
        /// </summary>
        public string EndDateLabel { get { return Helper.GetTextOptionsText(TextBindingName.EndDate); } }
        public string FileNameLabel { get { return Helper.GetTextOptionsText(TextBindingName.NachaFileNameLabel); } }
        public string FilterLabel { get { return Helper.GetTextOptionsText(TextBindingName.ReportFilter); } }
        public string FolderLocationLabel { get { return Helper.GetTextOptionsText(TextBindingName.NachaFolderLocationLabel); } }
        public string FtpHostLabel { get { return Helper.GetTextOptionsText(TextBindingName.NachaFtpHostLabel); } }
        public string IsSecureLabel { get { return Helper.GetTextOptionsText(TextBindingName.NachaIsSecureLabel); } }
        public string LastTransferLabel { get { return Helper.GetTextOptionsText(TextBindingName.NachaLastTransferLabel); } }
        public string OutputLabel { get { return Helper.GetTextOptionsText(TextBindingName.NachaOutputLabel); } }
        public string PasswordLabel { get { return Helper.GetTextOptionsText(TextBindingName.Password); } }
        public string PortLabel { get { return Helper.GetTextOptionsText(TextBindingName.Port); } }
        /// <summary>
        /// The start and end check numbers use separate keys, so each caption can be worded on its
        /// own.
        /// </summary>
        public string StartCheckNumberLabel { get { return Helper.GetTextOptionsText(TextBindingName.NachaStartCheckNumberLabel); } }
        public string StartDateLabel { get { return Helper.GetTextOptionsText(TextBindingName.StartDate); } }
        public string TestLabel { get { return Helper.GetTextOptionsText(TextBindingName.NachaTestLabel); } }
        public string TransferDateLabel { get { return Helper.GetTextOptionsText(TextBindingName.TransferDate); } }
        /// <summary>
        /// UserLabel and UserNameLabel read two different keys (UserLabel and Username), so the two
        /// captions are not interchangeable and may show different text.
        /// </summary>
        public string UserLabel { get { return Helper.GetTextOptionsText(TextBindingName.UserLabel); } }
        public string UserNameLabel { get { return Helper.GetTextOptionsText(TextBindingName.Username); } }
        public string YardLabel { get { return Helper.GetTextOptionsText(TextBindingName.Yard); } }
    }
}
