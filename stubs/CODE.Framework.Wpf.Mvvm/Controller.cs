// Stands in for CODE Framework (CODE.Framework.Wpf.Mvvm), an outside application framework not served by any registry.
using System.Windows;

namespace CODE.Framework.Wpf.Mvvm
{
    public class Controller
    {
        public static void Notification(string text, string title = "Notification", string text2 = "", string text3 = "")
        {
            MessageBox.Show(text, title);
        }
    }
}
