/*
 * Holds one mutable integer in a publicly settable Value property.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.ProgramOptions
{
    public class Number
    {
        public int Value { get; set; }
    }
}
