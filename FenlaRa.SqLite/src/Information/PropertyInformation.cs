/*
 * Holder that pairs a property name with its Type.
 */
using System;

namespace FenlaRa.SqLite.Information
{
    public class PropertyInformation
    {
        public string Name { get; set; }
        public Type Type { get; set; }
    }
}
