/*
 * Start opens the application shell for the start screen by passing a new StartViewModel to Shell,
 * together with the ApplicationName resource string.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CODE.Framework.Wpf.Mvvm;

using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Home;
using FenlaRa.Client.BackOffice.Wpf.Properties;
using FenlaRa.Client.BackOffice.Wpf.Models.User;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    /// <summary>
    /// Controller in charge of home screens
    /// </summary>
    public class HomeController : Controller
    {
        public ActionResult Start()
        {
            return Shell(new StartViewModel(), Resources.ApplicationName);
        }
    }
}
