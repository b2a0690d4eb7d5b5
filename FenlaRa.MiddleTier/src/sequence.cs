/*
 * Plain record pairing an integer seq with a string word.
 */
namespace FenlaRa.MiddleTier
{
    public partial class Sequence
    {
        public int seq { get; set; }
        public string word { get; set; }
    }
}
