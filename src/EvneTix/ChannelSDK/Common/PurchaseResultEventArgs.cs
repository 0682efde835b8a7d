/*
 * Event arguments that carry a purchase result as a free-form message string.
 */
using System;

namespace EvneTix.ChannelSDK.Common
{
    public class PurchaseResultEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
