/*
 * Holds the application-wide principal in a static property, and also registers an attached
 * dependency property of the same name and type on AppEx.
 */
using System.Security.Principal;
using System.Windows;

namespace FenlaRa.Client.BackOffice.Wpf.Models.User
{
    public static class AppEx
    {
        public static IPrincipal ApplicationPrincipal { get; set; }

        public static readonly DependencyProperty ApplicationPrincipalProperty =
            DependencyProperty.RegisterAttached(
                "ApplicationPrincipal",
                typeof(IPrincipal),
                typeof(AppEx));
    }
}
