using System;

namespace EvneTix.ChannelAds.Common
{
    //
    // 摘要:
    //     Defines an EventArgs extension for when an ad fails to load.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        //
        // 摘要:
        //     Gets the error message explaining the cause for the failed ad request.
        public string Message { get; set; }
    }
}
