namespace FyberPlugin
{
	/// <summary>
	/// The gender of the user.
	/// Use this enum to set the value of UserInfo.gender.
	/// </summary>
	public enum UserGender
	{

		/// <summary>
		/// Help the offers targeting machine to understand that the user is a male.
		/// </summary>
		male,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is a female.
		/// </summary>
		female,
			
		/// <summary>
		/// Help the offers targeting machine to understand that the user is other.
		/// </summary>
		other,
	}
}
