/*
 * Lets the user choose which of three kinds of price-related data to copy, through bindable flags,
 * and closes its view through two actions. Select closes the view with whatever flags are set.
 * Cancel first asks the user to confirm. Only a Yes answer clears every flag and then closes, so a
 * caller reading the flags afterwards sees nothing selected. No and Cancel leave the view open
 * with the flags unchanged.
 */
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
    using Helpers = FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    public class CommoditySelectPricesViewModel:ViewModel
    {
        public CommoditySelectPricesViewModel()
        {
            Actions.Add(new ViewAction("Select", false, (a, o) => Select()));
            Actions.Add(new ViewAction("Cancel", false, (a, o) => Cancel()));
        }
        public bool CopyScalePrices { get; set; }
        public bool CopyTierPrices { get; set; }
        public bool CopyRewards { get; set; }
        private void Select()
        {  
            Controller.CloseViewForModel(this);
        }
        private void Cancel()
        {
            // Both the message and the caption are looked up in TextOptions.TextList by binding
            // code, and First throws if either entry is missing. The answer arrives in the
            // callback, so this method returns before the user has chosen.
            Helpers.MessageBoxHelper.ShowQuestion(TextOptions.TextList.First(t => t.BindingCodeEnum == FenlaRa.Service.Contracts.BackOffice.TextBindingName.DoYouWantToCancelTheseChanges ).Text, TextOptions.TextList.First(t => t.BindingCodeEnum == FenlaRa.Service.Contracts.BackOffice.TextBindingName.Cancel).Text, MessageBoxButtons.YesNoCancel, x =>
            {  
                {
                    if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {  
                        CancelImplementation();
                    }
                }
            });
        }
        private  void CancelImplementation()
        {
            CopyRewards = false;
            CopyTierPrices = false;
            CopyScalePrices = false;

            Controller.CloseViewForModel(this);
        }
    }
}
