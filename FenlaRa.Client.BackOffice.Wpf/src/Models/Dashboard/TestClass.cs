/*
 * Plain pair of a category name and a number, with no behaviour.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Dashboard
{
    public class TestClass
    {
        public string Category { get; set; }
        public int Number { get; set; }
    }
}
