using System;

public static class TimeUtils {
	/// <summary>
	/// Unix time in seconds from the device clock.
	/// </summary>
	public static int Now {
		get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
	}
}
