/*
 * Carries the outcome of a reprice request: the affected ticket item ids, the inventory ids and a
 * success flag.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class RepriceTicketsResponse
    {
        /// <summary>
        /// Both lists start empty rather than null, and Success stays false until a caller sets it.
        /// </summary>
        public RepriceTicketsResponse()
        {
            TicketItemIds = new List<Guid>();
            InventoryIds = new List<Guid>();
            Success = false;
        }
        public List<Guid> TicketItemIds { get; set; }
        public List<Guid> InventoryIds { get; set; }
        public bool Success { get; set; }

    }
}
