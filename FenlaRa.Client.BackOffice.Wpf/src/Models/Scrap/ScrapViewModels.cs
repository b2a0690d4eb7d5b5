using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using CODE.Framework.Core.Configuration;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Scrap {
  public class HoldDescriptionViewModel : CODE.Framework.Wpf.Mvvm.ViewModel {
    public HoldDescriptionViewModel () {
      // Demo Acction
      Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Example", action: (action, param) => {
                                                          }));
      // The following line will have us show a Close button on this view. You can remove it, if your view does not have a close button.
      Actions.Add(new CODE.Framework.Wpf.Mvvm.CloseCurrentViewAction(this));
    }
  }

  /// <summary>
  /// Keeps grid row and column layouts as comma-separated star lists that grow on demand.
  /// </summary>
  public class ScrapBuyingNewViewModel : CODE.Framework.Wpf.Mvvm.ViewModel {
    public string _AddRow = "*,*,*";
    public string _AddColumn = "*,*,*,*,*,*,*";

    public ScrapBuyingNewViewModel()
    {
      Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Add Row", action: (action, param) =>
      {
        AddRowtoGrid();
      }));

      Actions.Add(new CODE.Framework.Wpf.Mvvm.ViewAction("Add Column", action: (action, param) =>
      {
        AddColumntoGrid();
      }));
      // The following line will have us show a Close button on this view. You can remove it, if your view does not have a close button.
      Actions.Add(new CODE.Framework.Wpf.Mvvm.CloseCurrentViewAction(this));
    }


    private int RowCounter { get; set; }
    private int ColumnCounter { get; set; }
    public string AddRow
    {
      get {
          // Wraps the list in literal double quotes, so "*,*,*" comes back as "\"*,*,*\"".
          return "\"" + _AddRow + "\"";
      }
    }
    public string AddColumn { get; set; }
    public string GridStringBuilder
    {
      get
      {
        // Reads _AddColumn only; AddColumntoGrid never changes that string, so the value stays as
        // it was set.
        return "\"" + _AddColumn + "\"";
      }
    }
    public void AddRowtoGrid()
    {
      RowCounter++;
      // Each call appends one more row: from "*,*,*" the first call gives "*,*,*,*".
      _AddRow += ",*";
      NotifyChanged("AddRow");
    }

    public void AddColumntoGrid()
    {
      ColumnCounter++;
    }
  }
}
