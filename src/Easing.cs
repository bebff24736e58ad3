using System;

/// <summary>
/// Easing curves passed to UTweenAction.Ease: each maps progress 0..1 to eased progress, 0 at 0 and 1 at 1.
/// </summary>
public static class Easing
{
	public static float EaseIn2(float t)
	{
		return t * t;
	}

	public static float EaseOut2(float t)
	{
		return t * (2 - t);
	}

	public static float EaseInOut(float t)
	{
		if (t < 0.5f)
		{
			return 2 * t * t;
		}
		float back = 1 - t;
		return 1 - 2 * back * back;
	}

	public static float EaseOutBack(float t)
	{
		const float s = 1.70158f;
		t -= 1;
		return t * t * ((s + 1) * t + s) + 1;
	}

	public static float EaseElasticOut(float t)
	{
		if (t <= 0 || t >= 1)
		{
			return t;
		}
		const float period = 0.3f;
		return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - period / 4) * (2 * Math.PI) / period)) + 1;
	}
}
