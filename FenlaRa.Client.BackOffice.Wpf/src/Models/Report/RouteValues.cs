namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    // Route values handed to Controller.Action; each property binds to the action parameter of
    // the same name and position.

    public class SaveReportTemplate<T>
    {
        public SaveReportTemplate(T savedReportTemplate) { SavedReportTemplate = savedReportTemplate; }
        public T SavedReportTemplate { get; private set; }
    }

    public class ViewModelContext<T>
    {
        public ViewModelContext(T voidPaymentLineInfo) { VoidPaymentLineInfo = voidPaymentLineInfo; }
        public T VoidPaymentLineInfo { get; private set; }
    }
}
