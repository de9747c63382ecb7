// Stand-in for the UnbiasedTime plugin (outside code, not available here): the real one guards
// against the player changing the device clock; this one just reads the machine's clock.
public class UnbiasedTime
{
	public static readonly UnbiasedTime Instance = new UnbiasedTime();

	UnbiasedTime()
	{
	}

	public System.DateTime Now()
	{
		return System.DateTime.Now;
	}
}
