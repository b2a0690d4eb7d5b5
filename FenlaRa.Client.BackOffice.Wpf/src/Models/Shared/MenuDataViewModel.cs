/*
 * Carries a menu entry's id and name, both defaulting to empty values instead of null.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class MenuDataViewModel
    {
        public MenuDataViewModel()
        {
            Id = Guid.Empty;
            Name = string.Empty;
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
