/*
 * Places one named field of a stamp at an X and Y position in a given order; the order and both
 * positions are nullable.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class ImageStampField
    {
        public string StampName { get; set; }
        public string FieldName { get; set; }
        public Nullable<int> FieldOrder { get; set; }
        public Nullable<int> XLoc { get; set; }
        public Nullable<int> YLoc { get; set; }
    }
}
