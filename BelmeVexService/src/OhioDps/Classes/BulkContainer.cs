/*
 * Groups weighed items, each with a photo, under one description that defaults to "Bulk
 * Container"; Items starts empty rather than null.
 */
using System.Collections.Generic;

namespace BelmeVexService.OhioDps.Classes
{
    public class BulkContainer
    {
        public string Description { get; set; }

        public List<BulkContainerItem> Items { get; set; }

        public BulkContainer()
        {
            this.Description = "Bulk Container";

            this.Items = new List<BulkContainerItem>();
        }
    }
}
