/*
 * View whose behavior lies entirely in XAML; this code-behind only triggers loading it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Views.TransferWizard
{
       public partial class TransferInformation : View
     {
            public TransferInformation()
        {
            // Parses and applies the markup.
            InitializeComponent();
        }
    }
}
