/*
 * A named settings profile that several configuration records hang off: client registries, form
 * settings, bill-of-lading settings, local computer scales with their logs, local computer
 * settings and their assignments, check account links and ticket view lists.
 * SettingsCheckAccountXLink and SettingsTicketViewList point back to their Setting through
 * SettingsId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenlaRa.MiddleTier
{
    public class Setting
    {
        public Setting()
        {
            // All nine collections are created empty here, so children can be added at once; a
            // caller that sets one to null through its setter loses that guarantee.
            this.ClientRegistries = new HashSet<ClientRegistry>();
            this.FormSettings = new HashSet<FormSetting>();
            this.LocalBillOfLadingSettings = new HashSet<LocalBillOfLadingSetting>();
            this.LocalComputerScales = new HashSet<LocalComputerScale>();
            this.LocalComputerScaleLogs = new HashSet<LocalComputerScaleLog>();
            this.LocalComputerSettings = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettingAssignments = new HashSet<LocalComputerSettingAssignment>();
            this.SettingsCheckAccountXLinks = new HashSet<SettingsCheckAccountXLink>();
            this.SettingsTicketViewLists = new HashSet<SettingsTicketViewList>();
        }

        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// LastUpdate is not nullable, so a Setting built without assigning it holds
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime LastUpdate { get; set; }
    
        public virtual ICollection<ClientRegistry> ClientRegistries { get; set; }
        public virtual ICollection<FormSetting> FormSettings { get; set; }
        public virtual ICollection<LocalBillOfLadingSetting> LocalBillOfLadingSettings { get; set; }
        public virtual ICollection<LocalComputerScale> LocalComputerScales { get; set; }
        public virtual ICollection<LocalComputerScaleLog> LocalComputerScaleLogs { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings { get; set; }
        public virtual ICollection<LocalComputerSettingAssignment> LocalComputerSettingAssignments { get; set; }
        public virtual ICollection<SettingsCheckAccountXLink> SettingsCheckAccountXLinks { get; set; }
        public virtual ICollection<SettingsTicketViewList> SettingsTicketViewLists { get; set; }
    }
}
