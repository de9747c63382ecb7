namespace UnityConstants
{
	/// <summary>
	/// Access the values contained in the Layers tab of
	/// Unity's Tag Manager (Edit->Project Settings->Tags).
	/// </summary>
	public static class Layers
	{
		/// <summary>
		/// The index of the Default layer. 
		/// </summary>
		public const int Default = 0;

		/// <summary>
		/// The index of the TransparentFX layer. 
		/// </summary>
		public const int TransparentFX = 1;

		/// <summary>
		/// The index of the Ignore_Raycast layer. 
		/// </summary>
		public const int Ignore_Raycast = 2;

		/// <summary>
		/// The index of the Water layer. 
		/// </summary>
		public const int Water = 4;

		/// <summary>
		/// The index of the UI layer. 
		/// </summary>
		public const int UI = 5;

		/// <summary>
		/// The index of the Player layer. 
		/// </summary>
		public const int Player = 8;

		/// <summary>
		/// The index of the Enemiges layer. 
		/// </summary>
		public const int Enemiges = 9;

		/// <summary>
		/// The index of the Trasera layer. 
		/// </summary>
		public const int Trasera = 10;

		/// <summary>
		/// The index of the Balas layer. 
		/// </summary>
		public const int Balas = 11;

		/// <summary>
		/// The index of the Decorado layer. 
		/// </summary>
		public const int Decorado = 12;

		/// <summary>
		/// The index of the EscenaPJ layer. 
		/// </summary>
		public const int EscenaPJ = 13;

		/// <summary>
		/// The index of the Posicion layer. 
		/// </summary>
		public const int Posicion = 14;

		/// <summary>
		/// The index of the Particulas layer. 
		/// </summary>
		public const int Particulas = 15;

		/// <summary>
		/// The mask for the Default layer. 
		/// <para>This mask represents the same layer as
		/// the index <see cref="Default"/>.</para>
		/// </summary>
		public const int DefaultMask = 1 << Default;

		/// <summary>
		/// The mask for the TransparentFX layer. 
		/// <para>This mask represents the same layer as
		/// the index <see cref="TransparentFX"/>.</para>
		/// </summary>
		public const int TransparentFXMask = 1 << TransparentFX;

		/// <summary>
		/// The mask for the Ignore_Raycast layer. 
		/// <para>This mask represents the same layer as
		/// the index <see cref="Ignore_Raycast"/>.</para>
		/// </summary>
		public const int Ignore_RaycastMask = 1 << Ignore_Raycast;

		/// <summary>
		/// The mask for the Water layer. 
		/// <para>This mask represents the same layer as
		/// the index <see cref="Water"/>.</para>
		/// </summary>
		public const int WaterMask = 1 << Water;

		/// <summary>
		/// The mask for the UI layer. 
		/// <para>This mask represents the same layer as
		/// the index <see cref="UI"/>.</para>
		/// </summary>
		public const int UIMask = 1 << UI;

		/// <summary>
		/// The mask for the Player layer. 
		/// <para>This mask represents the same layer as
		/// the index <see cref="Player"/>.</para>
		/// </summary>
		public const int PlayerMask = 1 << Player;

		/// <summary>
		/// The mask for the Enemiges layer. 
		/// <para>This mask represents the same layer as
		/// the index <see cref="Enemiges"/>.</para>
		/// </summary>
		public const int EnemigesMask = 1 << Enemiges;

		/// <summary>
		/// The mask for the Trasera layer. 
		/// <para>This mask represents the same layer as
		/// the index <see cref="Trasera"/>.</para>
		/// </summary>
		public const int TraseraMask = 1 << Trasera;

		/// <summary>
		/// The mask for the Balas layer. 
		/// <para>This mask represents the same layer as
		/// the index <see cref="Balas"/>.</para>
		/// </summary>
		public const int BalasMask = 1 << Balas;

		/// <summary>
		/// The mask for the Decorado layer. 
		/// <para>This mask represents the same layer as
		/// the index <see cref="Decorado"/>.</para>
		/// </summary>
		public const int DecoradoMask = 1 << Decorado;

		/// <summary>
		/// The mask for the EscenaPJ layer. 
		/// <para>This mask represents the same layer as
		/// the index <see cref="EscenaPJ"/>.</para>
		/// </summary>
		public const int EscenaPJMask = 1 << EscenaPJ;

		/// <summary>
		/// The mask for the Posicion layer. 
		/// <para>This mask represents the same layer as
		/// the index <see cref="Posicion"/>.</para>
		/// </summary>
		public const int PosicionMask = 1 << Posicion;

		/// <summary>
		/// The mask for the Particulas layer. 
		/// <para>This mask represents the same layer as
		/// the index <see cref="Particulas"/>.</para>
		/// </summary>
		public const int ParticulasMask = 1 << Particulas;
	}
}
