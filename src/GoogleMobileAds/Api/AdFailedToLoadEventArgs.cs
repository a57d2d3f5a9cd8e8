using System;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// AdFailedToLoadEvent event args.
	/// </summary>
	public class AdFailedToLoadEventArgs : EventArgs
	{
		/// <summary>
		/// Message is null until it is set.
		/// </summary>
		public AdFailedToLoadEventArgs(){

		}
		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		/// <value>The message.</value>
		public string Message { get; set; }
	}
}
