/*
 * Pairs a drawer type name, DrawerType1, with an int EnumValue.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class DrawerType
    {
        public System.Guid Id { get; set; }
        public string DrawerType1 { get; set; }
        public int EnumValue { get; set; }
    }
}
