/*
 * Carries the display style for one commodity: a menu label, foreground and background colors and
 * a text size, keyed by Id.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract]
    public class CommodityDisplayInformation
    {
        public CommodityDisplayInformation()
        {
            Id = Guid.Empty;
            // Colors are stored as hex strings in #RRGGBB form, starting as white text on black.
            // Nothing here checks the format of values assigned later.
            ForegroundColor = "#FFFFFF";
            BackgroundColor = "#000000";
            TextSize = 12;
            MenuText = string.Empty;

             
            
        }
        [DataMember(IsRequired = true)]
        public string ForegroundColor { get; set; }
        [DataMember(IsRequired = true)]
        public string BackgroundColor { get; set; }
        [DataMember(IsRequired = true)]
        public int TextSize { get; set; }
        [DataMember(IsRequired = true)]
        public string MenuText { get; set; }
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }



    }
}
