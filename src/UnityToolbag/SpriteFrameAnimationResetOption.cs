/*
 * Declares three sprite frame animation reset choices with fixed integer values.
 */
namespace UnityToolbag
{
	public enum SpriteFrameAnimationResetOption
	{
		/// <summary>
		/// Being zero, this is the value of any unassigned field of this type.
		/// </summary>
		DontReset = 0,
		ResetIfNew = 1,
		ResetAlways = 2
	}
}
