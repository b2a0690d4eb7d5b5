/*
 * Partial class pairing a view with its XAML; the constructor only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Views.TransferWizard
{
       public partial class TransferSummary : View
     {
            public TransferSummary()
        {
            // Loads the markup.
            InitializeComponent();
        }
    }
}
