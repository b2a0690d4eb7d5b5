/*
 * Overloads resolve at compile time: an argument statically typed TransferSentItemDataModel binds
 * to the first Visit.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Abstract
{
    public interface IWeightConversionVisitor
    {
        void Visit(TransferSentItemDataModel model);
        void Visit(IWeightConvertable model);
    }
}
