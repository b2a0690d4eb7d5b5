/*
 * Pairs a numeric part with a string prefix, starting at zero and an empty prefix.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class TagNumberPrefix
    {
        public TagNumberPrefix()
        {
            Number = 0;
            Prefix = string.Empty;
        }

        public long Number { get; set; }

        public string Prefix { get; set; }
    }

}
