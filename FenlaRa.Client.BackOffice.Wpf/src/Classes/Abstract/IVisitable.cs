/*
 * Lets an object accept a visitor; T is contravariant, so a visitor of a wider type also fits.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Classes.Abstract
{
    public interface IVisitable<in T>
    {
        void Accept(T visitor);
    }
}
