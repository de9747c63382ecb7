namespace UnityConstants
{
	/// <summary>
	/// Access the values contained in the Tags tab of
	/// Unity's Tag Manager (Edit->Project Settings->Tags).
	/// </summary>
	public static class Tags
	{
		/// <summary>
		/// The Untagged tag. 
		/// </summary>
		public const string Untagged = "Untagged";

		/// <summary>
		/// The Respawn tag. 
		/// </summary>
		public const string Respawn = "Respawn";

		/// <summary>
		/// The Finish tag. 
		/// </summary>
		public const string Finish = "Finish";

		/// <summary>
		/// The EditorOnly tag. 
		/// </summary>
		public const string EditorOnly = "EditorOnly";

		/// <summary>
		/// The MainCamera tag. 
		/// </summary>
		public const string MainCamera = "MainCamera";

		/// <summary>
		/// The Player tag. 
		/// </summary>
		public const string Player = "Player";

		/// <summary>
		/// The GameController tag. 
		/// </summary>
		public const string GameController = "GameController";

		/// <summary>
		/// The Enemigo tag. 
		/// </summary>
		public const string Enemigo = "Enemigo";

		/// <summary>
		/// The Back tag. 
		/// </summary>
		public const string Back = "Back";

		/// <summary>
		/// The Disparo tag. 
		/// </summary>
		public const string Disparo = "Disparo";

		/// <summary>
		/// The Castigador tag. 
		/// </summary>
		public const string Castigador = "Castigador";

		/// <summary>
		/// The AtaEne tag. 
		/// </summary>
		public const string AtaEne = "AtaEne";

		/// <summary>
		/// The Bullet tag. 
		/// </summary>
		public const string Bullet = "Bullet";

		/// <summary>
		/// The ground tag. 
		/// </summary>
		public const string ground = "ground";

		/// <summary>
		/// The Obstacle tag. 
		/// </summary>
		public const string Obstacle = "Obstacle";

		/// <summary>
		/// The EndBala tag. 
		/// </summary>
		public const string EndBala = "EndBala";

		/// <summary>
		/// The GUN1 tag. 
		/// </summary>
		public const string GUN1 = "GUN1";

		/// <summary>
		/// The GUN2 tag. 
		/// </summary>
		public const string GUN2 = "GUN2";

		/// <summary>
		/// The GUN3 tag. 
		/// </summary>
		public const string GUN3 = "GUN3";

		/// <summary>
		/// The GUN4 tag. 
		/// </summary>
		public const string GUN4 = "GUN4";

		/// <summary>
		/// The HeroBullet tag. 
		/// </summary>
		public const string HeroBullet = "HeroBullet";

		/// <summary>
		/// The Gema tag. 
		/// </summary>
		public const string Gema = "Gema";

		/// <summary>
		/// The Misil tag. 
		/// </summary>
		public const string Misil = "Misil";

		/// <summary>
		/// The EndGema tag. 
		/// </summary>
		public const string EndGema = "EndGema";

		/// <summary>
		/// The DroneAma tag. 
		/// </summary>
		public const string DroneAma = "DroneAma";

		/// <summary>
		/// The DroneNara tag. 
		/// </summary>
		public const string DroneNara = "DroneNara";

		/// <summary>
		/// The Shield tag. 
		/// </summary>
		public const string Shield = "Shield";

		/// <summary>
		/// The Bosses tag. 
		/// </summary>
		public const string Bosses = "Bosses";
	}
}
