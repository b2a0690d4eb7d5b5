/*
 * Wraps a NonSpecialPurchase list that the constructor starts empty, so callers can add items
 * immediately.
 */
using System.Collections.Generic;

namespace BelmeVexService.OhioDps.Classes {
    public class RecycMaterialsNotSpPurchase {
        public List<NonSpecialPurchase> Items { get; set; }
        public RecycMaterialsNotSpPurchase() {
            Items = new List<NonSpecialPurchase>();
        }
    }
}
