namespace FyberPlugin
{
	/// <summary>
	/// The education level of the user.
	/// </summary>
	public enum UserEducation
	{
		/// <summary>
		/// Help the offers targeting machine to understand the user value is not none, high_school, in_college,  some_college, associates, bachelors, masters or doctorate.
		/// </summary>
		other,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user has no education level.
		/// </summary>
		none,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user finished High School.
		/// </summary>
		high_school,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is currently studying, but didn't finish yet, an higher degree (i.e. Bachelors or above).
		/// </summary>
		in_college,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user had some college studies, but didn't conclude them yet.
		/// </summary>
		some_college,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is associate degree holder.
		/// </summary>
		associates,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is bachelors degree holder.
		/// </summary>
		bachelors,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is masters degree holder.
		/// </summary>
		masters,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is doctorate degree holder.
		/// </summary>
		doctorate,
	}
}
