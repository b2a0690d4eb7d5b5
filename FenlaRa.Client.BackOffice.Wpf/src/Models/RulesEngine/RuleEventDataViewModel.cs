/*
 * Holds one rule event definition, its type and description, for the events list. Text1 returns
 * the description, and the constructor's defaults of None and empty keep both values set before
 * mapping fills them.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.RulesEngine
{
  public class RuleEventDataViewModel : StandardViewModel
  {
    public RuleEventDataViewModel()
    {
      RuleEventType = RuleEventType.None;
      Description = string.Empty;
    }

    #region properties

    public RuleEventType RuleEventType { get; set; }
    public string Description { get; set; }

    #endregion

    public override string Text1
    {
      get { return Description; }
    }
  }
}
