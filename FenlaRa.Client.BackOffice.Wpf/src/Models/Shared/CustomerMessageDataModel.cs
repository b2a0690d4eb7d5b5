/*
 * Holds one customer message together with its display settings. The constructor gives every
 * property a neutral starting value: empty Guids and strings, zero counters, false flags, and a
 * null LastViewed. The foreground starts as black, and the background is taken from an application
 * brush resource.
 */
using System;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using WindowsInput;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class CustomerMessageDataModel : StandardViewModel
    {
        public CustomerMessageDataModel()
        {
            Id = Guid.Empty;
            MessageId = Guid.Empty;
            CustomerId = Guid.Empty;
            Viewed = false;
            LastViewed = null;
            Number = 0;
            Title = string.Empty;
            Company = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            Content = string.Empty;
            CategoryUdlvId = Guid.Empty;
            Category = string.Empty;
            ForegroundColor = "#000000";
            // The resource must be a SolidColorBrush for this cast to succeed; Color.ToString
            // yields a "#AARRGGBB" string, so both colours are kept as text.
            BackgroundColor = ((SolidColorBrush)GetBrushFromResource("CODE.Framework-Application-BackgroundBrush7"))
                                .Color.ToString();
            IsPermanent = false;
            DisplayScale = false;
            DisplayCashier = false;
            Priority = 0;
            // Uses local time, not UTC.
            LastUpdate = DateTime.Now;
            IsEveryTime = false;
        }

        public string BackgroundColor { get; set; }

        public string Category { get; set; }

        public Guid CategoryUdlvId { get; set; }

        public string Company { get; set; }

        public string Content { get; set; }

        public Guid CustomerId { get; set; }

        public bool DisplayCashier { get; set; }

        public bool DisplayScale { get; set; }

        public string FirstName { get; set; }

        public string ForegroundColor { get; set; }

        public Guid Id { get; set; }

        public bool IsEveryTime { get; set; }

        public bool IsPermanent { get; set; }

        public string LastName { get; set; }

        public DateTime LastUpdate { get; set; }

        public DateTime? LastViewed { get; set; }

        public Guid MessageId { get; set; }

        public int Number { get; set; }

        public int Priority { get; set; }

        public string Title { get; set; }

        public bool Viewed { get; set; }
    }
}
