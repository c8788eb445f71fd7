namespace GoogleMobileAds.Api
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Defines the event arguments for the FailedToReceiveAd event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error message for the event.
        /// </summary>
        public string Message { get; set; }
    }
}
