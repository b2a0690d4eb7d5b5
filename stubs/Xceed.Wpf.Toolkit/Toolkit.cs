// Stand-in for the Extended WPF Toolkit (Xceed.Wpf.Toolkit, not served by any registry): the colour-picker item and the message box the client uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    public class ColorItem
    {
        public ColorItem(Color? color, string name)
        {
            Color = color;
            Name = name;
        }

        public Color? Color { get; set; }
        public string Name { get; set; }
    }

    public class MessageBox : Control
    {
        public static MessageBoxResult Show(string messageText)
        {
            return System.Windows.MessageBox.Show(messageText);
        }
    }
}
