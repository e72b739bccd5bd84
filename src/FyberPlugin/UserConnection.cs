using System;

namespace FyberPlugin
{
	/// <summary>
	/// Type of Internet connection in most recent use by the user.
	/// Use this enum to set the value of UserInfo.connection.
	/// </summary>
	public enum UserConnection
	{
		/// <summary>
		/// Help the offers targeting machine to understand that the user is connect via Wifi.
		/// </summary>
		wifi,

		/// <summary>
		/// Help the offers targeting machine to understand that the user is connect via 3G.
		/// </summary>
		three_g,
	}
}
