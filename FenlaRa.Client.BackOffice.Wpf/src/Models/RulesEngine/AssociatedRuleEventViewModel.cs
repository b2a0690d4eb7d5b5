/*
 * Represents one event attached to a rule in the rule editor, carrying its Id, event type,
 * parameter value, sequence and disabled flag. Text1 returns Description, and the constructor's
 * defaults give an Empty Id that the editor replaces when the event is added.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.RulesEngine
{
  public class AssociatedRuleEventViewModel : StandardViewModel
  {
    public AssociatedRuleEventViewModel()
    {
      Id = Guid.Empty;
      RuleEventType = RuleEventType.None;
      Description = string.Empty;
      ParameterValue = string.Empty;
      Sequence = 0;
      IsDisabled = false;
    }

    #region Properties

    public Guid Id { get; set; }
    public RuleEventType RuleEventType { get; set; }
    public string Description { get; set; }

    public string ParameterValue { get; set; }

    public int Sequence { get; set; }

    public bool IsDisabled { get; set; }

    #endregion

    public override string Text1
    {
      get { return Description; }
    }
  }
}
