using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.BackOffice.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ViewModels.Contract;

namespace FenlaRa.Client.BackOffice.Wpf.Views.ContractWizard
{
    public partial class ContractShipmentItemsMenu : View
    {
        public ContractShipmentItemsMenu()
        {
            // Builds the same layout as TransferItemsMenu: LayoutRoot holding the ItemDetails and
            // PackMenu grids.
            InitializeComponent();
        }
    }
}
