/*
 * Code-behind that only builds the view defined in its paired XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Views.ContractWizard
{
    public partial class ContractShipmentItemsMenu : View
    {
        public ContractShipmentItemsMenu()
        {
            // Creates named XAML elements before anything uses them.
            InitializeComponent();
        }
    }
}
