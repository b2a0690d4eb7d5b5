using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.BackOffice.Utilities;
using FenlaRa.Client.BackOffice.Wpf.ViewModels.Contract;
using FenlaRa.Client.BackOffice.Wpf.Views.Display;

namespace FenlaRa.Client.BackOffice.Wpf.Views.ContractWizard
{
    public partial class ContractSummary : View
    {
        public ContractSummary()
        {
            // Creates _itemBox, an ItemsControl, so the summary lists items without any selection.
            InitializeComponent();
        }

    }
}
