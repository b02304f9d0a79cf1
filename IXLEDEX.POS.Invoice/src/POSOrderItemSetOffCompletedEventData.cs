/*
 * Holds two int-keyed string maps of order items, one for items with multiple pending orders and
 * one for items with excess quantity issued.
 */
using System;
using System.Collections.Generic;

namespace IXLEDEX.POS.Invoice
{
    public class POSOrderItemSetOffCompletedEventData
    {
        /// <summary>
        /// Stores both dictionaries by reference as given, with no copy or null check, so callers
        /// share them.
        /// </summary>
        public POSOrderItemSetOffCompletedEventData(Dictionary<int, string> orderItemsWithMultiplePendingOrders, Dictionary<int, string> orderItemsWithExcessQtyIssued)
        {
            OrderItemsWithExcessQtyIssued = orderItemsWithExcessQtyIssued;
            OrderItemsWithMultiplePendingOrders = orderItemsWithMultiplePendingOrders;
        }

        public Dictionary<int, String> OrderItemsWithMultiplePendingOrders { get; set; }

        public Dictionary<int, String> OrderItemsWithExcessQtyIssued { get; set; }
    }
}
