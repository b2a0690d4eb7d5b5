/*
 * Gives view models one helper that looks up an application resource by key and returns a copy of
 * it when the resource is a Brush, or null otherwise.
 */
using System.Windows.Media;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Abstract
{
    public class FenlaRaViewModel : ViewModelWithErrors
    {
        public Brush GetBrushFromResource(string resourceName)
        {
            try
            {
                // FindResource throws when the key is missing, so that case ends in the catch and
                // returns null.
                var color = System.Windows.Application.Current.FindResource(resourceName);
                if (color == null)
                    return null;
                var brush = color as Brush;
                return brush == null ? null : brush.Clone();
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
