/*
 * A weight recorded against an integer code, without a photo.
 */
namespace BelmeVexService.OhioDps.Classes
{
    public class NonSpecialPurchase
    {
        public int Code { get; set; }

        public double Weight { get; set; }
    }
}
