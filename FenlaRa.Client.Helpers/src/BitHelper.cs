/*
 * Tests one bit of a byte, with positions counted from 1 at the lowest bit, so position 1 tests
 * 0x01.
 */
namespace FenlaRa.Client.Helpers
{
    public class BitHelper
    {
        public bool IsBitSet(byte b, int position)
        {
            var pos = position - 1;
            return (b & 1 << pos) != 0;
        }
    }
}
