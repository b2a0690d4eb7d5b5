/*
 * Seven yard tabs, YardDetails zero through Services six.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard
{
    public enum YardTabType
    {
        YardDetails, JpeggerOptions, ProgramOptions, PaymentOptions, Accounting, RulesEngine, Services
    }
}
