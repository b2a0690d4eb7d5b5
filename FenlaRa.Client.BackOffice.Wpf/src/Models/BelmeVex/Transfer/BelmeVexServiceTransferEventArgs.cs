/*
 * Carries one transfer progress notification: a stage from the nested enum, plus message and title
 * text that default to empty strings, not null, when the caller leaves them out.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex.Transfer
{
    public class BelmeVexServiceTransferEventArgs : EventArgs
    {
        public BelmeVexServiceTransferEventArgs(BelmeVexServiceTransferEventTypes type, string message = "", string title = "")
        {
            Type = type;
            Message = message;
            Title = title;
        }

        public string Message { get; set; }
        public string Title { get; set; }
        public BelmeVexServiceTransferEventTypes Type { get; set; }

        public enum BelmeVexServiceTransferEventTypes
        {
            Start,
            Update,
            Completed,
            TestCompleted
        }
    }
}
