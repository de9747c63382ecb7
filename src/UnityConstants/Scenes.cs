namespace UnityConstants
{
	/// <summary>
	/// Access the enabled scene indexes and names contained in
	/// the Build Settings dialog (File->Build Settings).
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// The build index of the scene Load. 
		/// </summary>
		public const int Load = 0;

		/// <summary>
		/// The build index of the scene Play. 
		/// </summary>
		public const int Play = 1;
	}
}
