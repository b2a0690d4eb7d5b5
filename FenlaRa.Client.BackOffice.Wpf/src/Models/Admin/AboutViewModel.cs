/*
 * Exposes the manufacturer, application name and version from the Resources class for an about
 * view, and adds one Close action that closes the current view.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Properties;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class AboutViewModel : ViewModel
    {
        public AboutViewModel()
        {
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }

        public string Manufacturer { get { return Resources.Manufacturer; } }

        public string Model { get { return Resources.ApplicationName; } }

        public string Version { get { return Resources.ApplicationVersion; } }
    }
}
