/*
 * Joins one FormSetting to one FormParameter by required ids and stores the boolean value the
 * parameter takes for that setting.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class FormSettingsParameterXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid FormSettingsId { get; set; }
        public System.Guid FormParameterId { get; set; }
        public bool BoolValue { get; set; }
    
        public virtual FormParameter FormParameter { get; set; }
        public virtual FormSetting FormSetting { get; set; }
    }
}
