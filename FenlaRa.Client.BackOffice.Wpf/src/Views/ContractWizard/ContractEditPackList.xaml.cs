/*
 * Holds no logic of its own; the view's visuals are defined in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Views.ContractWizard
{
    public partial class ContractEditPackList : View
    {
        public ContractEditPackList()
        {
            // Builds the element tree from XAML.
            InitializeComponent();
        }
    }
}
