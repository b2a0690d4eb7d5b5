/*
 * One weighed entry in a BulkContainer, together with its photo.
 */
namespace BelmeVexService.OhioDps.Classes
{
    public class BulkContainerItem
    {
        public Photo Photo { get; set; }

        public double Weight { get; set; }
    }
}
