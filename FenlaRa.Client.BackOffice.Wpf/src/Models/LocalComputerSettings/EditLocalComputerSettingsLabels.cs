/*
 * Exposes the localized label for assigning settings to the current workstation, looked up in the
 * text options on every get.
 */
#region

using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings
{
  public class EditLocalComputerSettingsLabels
  {
    public string AssignSettingsToCurrentWorkstationLabel { get { return Helper.GetTextOptionsText(TextBindingName.LocalComputerSettings_AssignSettingsToCurrentWorkstationLabelAndButton); } }
  }
}
