/*
 * A described weight of metal, with no code or photo.
 */
namespace BelmeVexService.OhioDps.Classes
{
    public class MetalNonRecyclable
    {
        public string Description { get; set; }

        public double Weight { get; set; }
    }
}
