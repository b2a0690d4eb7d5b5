/*
 * Supplies the captions for the edit server view as getter-only string properties for the view to
 * bind to. Each property passes its own TextBindingName key to Helper.GetTextOptionsText and
 * returns whatever text that lookup gives. The class holds no fields, so no call order is needed.
 * With no setters and no change notifications raised here, a binding picks up changed text only
 * when it reads the property again.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary>
    /// Captions for the edit server view. Each getter reads the text options on every call, so
    /// values are not cached here.
    /// </summary>
    public class EditServerLabels : ViewModelLite
    {
        /// <summary>
        /// The key, not the property name, picks the text: this property reads
        /// Text_AttachedClients, while ClientInformation below reads a key with no prefix. A
        /// binding names the property, so renaming the property or changing its key each breaks a
        /// different side.
        /// </summary>
        public string AttachedClients
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Text_AttachedClients);
            }
        }

        public string ClientInformation
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.ClientInformation);
            }
        }

        public string ClrVersion
        {
            get
            {
                // The same pattern applies to every caption below, each keyed by its own
                // TextBindingName.
                return Helper.GetTextOptionsText(TextBindingName.CLR_Version);
            }
        }

        public string Description
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Description);
            }
        }

        /// <summary>
        /// Information and ReplicationInformation read separate keys, so changing one caption
        /// leaves the other as it is.
        /// </summary>
        public string Information
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Text_Information);
            }
        }

        /// <summary>
        /// A XAML binding to this caption must spell the property IPAddress exactly, because WPF
        /// bindings match the property name as a string.
        /// </summary>
        public string IPAddress
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Text_IPAddress);
            }
        }

        public string Is64BitOs
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Text_Is64BitOs);
            }
        }

        public string IsActive
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Text_IsActive);
            }
        }

        public string IsDistributor
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Text_IsDistributor);
            }
        }

        public string LastLogin
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.LastLogin);
            }
        }

        public string LastLogout
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.LastLogout);
            }
        }

        /// <summary>
        /// The property is OsVersion but the key is OS_Version, so when adding or renaming captions
        /// the two names have to be kept in step by hand.
        /// </summary>
        public string OsVersion
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.OS_Version);
            }
        }

        public string Remove
        {
            get
            {
                // This caption is labelled for removing an attached client.
                return Helper.GetTextOptionsText(TextBindingName.Remove);
            }
        }

        public string ReplicationInformation
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Text_ReplicationInformation);
            }
        }

        public string Save
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Save);
            }
        }

        public string Version
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Version);
            }
        }

        public string ViewPrinters
        {
            get
            {
                // This caption uses the same key as the printers view title, so the two always
                // show the same text.
                return Helper.GetTextOptionsText(TextBindingName.ViewPrinters);
            }
        }

        /// <summary>
        /// To add a caption, copy this shape: a getter-only property that returns the lookup for
        /// its own TextBindingName key.
        /// </summary>
        public string Yards
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Yards);
            }
        }
    }
}
