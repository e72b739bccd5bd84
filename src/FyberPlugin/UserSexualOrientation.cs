namespace FyberPlugin
{
	/// <summary>
	/// The sexual orientation of the user.
	/// Use this enum to set the value of UserInfo.sexualOrientation.
	/// </summary>
	public enum UserSexualOrientation
	{
		/// <summary>
		/// Help the offers targeting machine to understand that the user is a straight.
		/// </summary>
		straight,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is a bisexual.
		/// </summary>
		bisexual,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is a gay.
		/// </summary>
		gay,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user's sexual orientation is unknown.
		/// </summary>
		unknown,
	}
}
