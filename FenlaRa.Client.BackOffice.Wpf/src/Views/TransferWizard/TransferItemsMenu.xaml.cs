/*
 * Code-behind for a view built wholly from XAML, adding no code of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Views.TransferWizard
{
       public partial class TransferItemsMenu : View
     {
            public TransferItemsMenu()
        {
            // Instantiates the declared elements.
            InitializeComponent();
        }
    }
}
