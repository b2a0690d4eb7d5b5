/*
 * Wraps a SpecialPurchase list, created empty at construction, which the public setter lets
 * callers replace.
 */
using System.Collections.Generic;

namespace BelmeVexService.OhioDps.Classes {
    public class RecycMaterialsSpPurchase {
        public List<SpecialPurchase> Items { get; set; }
        public RecycMaterialsSpPurchase() {
            Items = new List<SpecialPurchase>();
        }
    }
}
