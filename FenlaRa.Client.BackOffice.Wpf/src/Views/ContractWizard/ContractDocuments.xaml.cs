/*
 * Code-behind for a view whose content and layout come entirely from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Views.ContractWizard
{
    public partial class ContractDocuments : View
    {
        public ContractDocuments()
        {
            // Loads the XAML so named elements exist.
            InitializeComponent();
        }
    }
}
