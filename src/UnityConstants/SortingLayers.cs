namespace UnityConstants
{
	/// <summary>
	/// Access the values contained in the Sorting Layers tab of
	/// Unity's Tag Manager (Edit->Project Settings->Tags).
	/// </summary>
	public static class SortingLayers
	{
		/// <summary>
		/// The sorting layer id of the Default layer. 
		/// </summary>
		public const int Default = 0;
	}
}
