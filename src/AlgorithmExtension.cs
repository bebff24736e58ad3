using System.Collections.Generic;

/// <summary>
/// A part of one game's algorithm, added by a feature. The hook getters may return null.
/// </summary>
public class AlgorithmExtension
{
	private static int lastExtensionId = 0;

	public int extensionId;

	/// <summary>
	/// Set by the Algorithm when the extension is added, before init.
	/// </summary>
	public Algorithm algorithm;

	public AlgorithmExtension()
	{
	}

	public AlgorithmExtension(int extensionId)
	{
		this.extensionId = extensionId;
	}

	public static int assignExtensionID()
	{
		return ++lastExtensionId;
	}

	/// <summary>
	/// Runs after every extension of the game has been added.
	/// </summary>
	public virtual void init()
	{
	}

	public virtual List<DetonationStartCallback> getDetonationStartCallbacks()
	{
		return null;
	}

	public virtual List<DetonationFinishedCallback> getDetonationFinishedCallbacks()
	{
		return null;
	}

	public virtual List<AnimationExtension> getAnimationExtensions()
	{
		return null;
	}
}
