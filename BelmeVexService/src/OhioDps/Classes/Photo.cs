/*
 * Wraps raw image bytes; no format or size is checked here.
 */
namespace BelmeVexService.OhioDps.Classes
{
    public class Photo
    {
        public byte[] Image { get; set; }
    }
}
