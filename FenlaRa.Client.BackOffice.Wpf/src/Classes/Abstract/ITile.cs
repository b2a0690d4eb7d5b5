/*
 * Exposes four read-only text values that an implementer supplies.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Classes.Abstract
{
    public interface ITile
    {
        string Text1 { get; }
        string Text2 { get; }
        string Text3 { get; }
        string Text4 { get; }
    }
}
