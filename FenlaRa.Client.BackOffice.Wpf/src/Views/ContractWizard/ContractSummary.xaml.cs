/*
 * Minimal code-behind: everything this view shows is declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Views.ContractWizard
{
    public partial class ContractSummary : View
    {
        public ContractSummary()
        {
            // Generated from the XAML; loads and wires the markup.
            InitializeComponent();
        }

    }
}
