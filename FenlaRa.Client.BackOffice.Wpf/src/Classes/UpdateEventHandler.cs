/*
 * Declares an internal callback signature taking a sender and UpdateEventArgs.
 */
using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    internal delegate void UpdateEventHandler(object sender, UpdateEventArgs e);
}
