namespace UnityToolbag
{
	/// <summary>
	/// Chooses whether title-safe margin sizes are read as pixels or percentages.
	/// </summary>
	public enum TitleSafeSizeMode
	{
		/// <summary>
		///   <para>Size values should be treated as pixels.</para>
		/// </summary>
		Pixels = 0,
		/// <summary>
		///   <para>Size values should be treated as percentages.</para>
		/// </summary>
		Percentage = 1
	}
}
