/*
 * Tab choices plus field and enclosing delimiter options; SingleCharacter is zero in both
 * delimiter enums.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting
{
    public enum GovernmentTabType
    {
        General, TransferDetail, Email
    }

    public enum FieldDelimiters
    {
        SingleCharacter, Tab, Blank, None
    }

    public enum EnclosedDelimiters
    {
        SingleCharacter, None
    }
}
