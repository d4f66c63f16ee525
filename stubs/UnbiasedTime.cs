// Stand-in for the UnbiasedTime plugin: the device clock.
using System;

public class UnbiasedTime
{
	public static UnbiasedTime Instance = new UnbiasedTime ();

	public DateTime Now () { return DateTime.Now; }
}
