/*
 * Holds one debug record with a position, a character code and two display strings. The
 * constructor zeroes the numbers and empties the strings so neither string starts null.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard
{
    public class DebugDataViewModel
    {
        public DebugDataViewModel()
        {
            Character    = 0;
            Position     = 0;
            AscChar      = string.Empty;
            WeightString = string.Empty;
        }

        public int    Position     { get; set; }
        public int    Character    { get; set; }
        public string AscChar      { get; set; }
        public string WeightString { get; set; }
    }
} 
