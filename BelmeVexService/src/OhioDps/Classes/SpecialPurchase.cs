/*
 * A coded weight that, unlike NonSpecialPurchase, also carries a photo.
 */
namespace BelmeVexService.OhioDps.Classes
{
    public class SpecialPurchase
    {
        public int Code { get; set; }

        public Photo Photo { get; set; }

        public double Weight { get; set; }
    }
}
