using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
  /// <summary>
  /// Provides view model capabilities for entering the date and time of a transfer
  /// </summary>
  public class TransferDateEntryViewModel : ViewModel, IViewModelExtended
  {
    /// <summary>
    /// The transfer is held by reference and the dialog's bound fields edit it, so the caller reads
    /// the entered date from the same object.
    /// </summary>
    public TransferDateEntryViewModel(TransferSentHeadInformation transfer)
    {
      Transfer = transfer;
      // First throws if no Save text is loaded, so text options must be available before this
      // dialog opens.
      Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Save).Text, false, (a, o) => SaveData(), null, "", "", "", 0, false, false, 0, null, "CODE.Framework-Icon-Save"));
      Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) => this.Cancel(null), null, "", "", "", 0, false, false, 0, null, "CODE.Framework-Icon-Cancel"));

    }
    /// <summary>
    /// Gets or sets a value indicating whether this instance is cancel.
    /// </summary>
    public bool IsCancel { get; set; }

    /// <summary>
    /// Gets or sets the transfer.
    /// </summary>
    public TransferSentHeadInformation Transfer { get; set; }

    public string DateDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.Date); }
    }

    public string TimeDisplay
    {
      get { return Helper.GetTextOptionsText(TextBindingName.Time); }
    }

    public string ViewTitle
    {
      get { return Helper.GetTextOptionsText(TextBindingName.Shipment); }
    }

    public string ExpectedTransferDateDisplay
    {

      get { return Helper.GetTextOptionsText(TextBindingName.ExpectedTransferDateTime); }
    }

    /// <summary>
    /// Save the information
    /// </summary>
    private void SaveData()
    {
      // Saving only closes the view; with IsCancel left false, the caller takes the edited
      // transfer as accepted and does any storing itself.
      Controller.CloseViewForModel(this);
    }

  }
}
