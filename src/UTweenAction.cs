using System;
using UnityEngine;

/// <summary>
/// One step run by UTweenManager on a UTweenable: a timed change of one field, a delay or an
/// immediate call. then() links steps into a chain; RepeatForever loops a chain.
/// </summary>
public class UTweenAction
{
	public enum Field
	{
		None,
		Position,
		Scale,
		Rotation,
		AlphaWidget
	}

	internal Field _field = Field.None;
	internal UTweenable _node;
	internal CallbackVoid _callback;
	internal UTweenAction _nextAction;
	internal UTweenAction _repeatNext;
	internal int _repeatTimes;
	internal bool _repeateForever;
	internal bool _immediate;
	internal bool _tween;
	internal float _timeLeft;

	float _duration;
	bool _relative;
	Vector2 _from;
	Vector2 _to;
	Vector2 _target;
	Func<float, float> _ease;
	int _tag;

	/// <summary>
	/// Setting the tag tags every step chained after this one too.
	/// </summary>
	public int tag
	{
		get { return _tag; }
		set
		{
			for (UTweenAction action = this; action != null; action = action._nextAction)
			{
				action._tag = value;
			}
		}
	}

	/// <summary>
	/// Appends next after the last step of this chain and returns the chain's head.
	/// </summary>
	public UTweenAction then(UTweenAction next)
	{
		UTweenAction tail = this;
		while (tail._nextAction != null)
		{
			tail = tail._nextAction;
		}
		tail._nextAction = next;
		return this;
	}

	/// <summary>
	/// Called by the node when the action starts on it (again, when repeated): restarts the timer
	/// and takes the start value from the node.
	/// </summary>
	internal void start(UTweenable node)
	{
		_node = node;
		_timeLeft = _duration;
		if (!_tween)
		{
			return;
		}

		_from = getValue();
		_to = _relative ? _from + _target : _target;
	}

	internal void tweenAction()
	{
		float progress = 1;
		if (_duration > 0)
		{
			progress = Math.Min(1, Math.Max(0, 1 - _timeLeft / _duration));
		}
		tweenActionSet(progress);
	}

	internal void tweenActionSet(float progress)
	{
		if (_ease != null)
		{
			progress = _ease(progress);
		}
		Vector2 value = _from + (_to - _from) * progress;

		switch (_field)
		{
			case Field.Position:
				_node.setPosition(value);
				break;
			case Field.Scale:
				_node.setScale(value);
				break;
			case Field.Rotation:
				_node.setRotation(value.x);
				break;
			case Field.AlphaWidget:
				_node.setAlphaWidget(value.x);
				break;
		}
	}

	Vector2 getValue()
	{
		switch (_field)
		{
			case Field.Position:
				return _node.getPosition();
			case Field.Scale:
				return _node.getScale();
			case Field.Rotation:
				return new Vector2(_node.getRotation(), 0);
			default:
				return new Vector2(_node.getAlphaWidget(), 0);
		}
	}

	static UTweenAction timed(float t, Field field, Vector2 target, bool relative)
	{
		UTweenAction action = new UTweenAction();
		action._duration = t;
		action._timeLeft = t;
		action._field = field;
		action._target = target;
		action._relative = relative;
		action._tween = field != Field.None;
		return action;
	}

	public static UTweenAction MoveTo(float t, Vector2 position)
	{
		return timed(t, Field.Position, position, false);
	}

	public static UTweenAction MoveBy(float t, Vector2 delta)
	{
		return timed(t, Field.Position, delta, true);
	}

	public static UTweenAction ScaleTo(float t, float scale)
	{
		return timed(t, Field.Scale, new Vector2(scale, scale), false);
	}

	public static UTweenAction RotateBy(float t, float degrees)
	{
		return timed(t, Field.Rotation, new Vector2(degrees, 0), true);
	}

	public static UTweenAction FadeToWidget(float t, float alpha)
	{
		return timed(t, Field.AlphaWidget, new Vector2(alpha, 0), false);
	}

	public static UTweenAction DelayTime(float t)
	{
		return timed(t, Field.None, Vector2.zero, false);
	}

	public static UTweenAction CallFunc(CallbackVoid callback)
	{
		UTweenAction action = new UTweenAction();
		action._immediate = true;
		action._callback = callback;
		return action;
	}

	/// <summary>
	/// Destroys the node's GameObject when the chain reaches it.
	/// </summary>
	public static UTweenAction RemoveFromParent()
	{
		UTweenAction action = new UTweenAction();
		action._immediate = true;
		action._callback = delegate {
			UnityEngine.Object.Destroy(action._node.gameObject);
		};
		return action;
	}

	/// <summary>
	/// Runs the action's progress through the easing function f; returns the action itself.
	/// </summary>
	public static UTweenAction Ease(Func<float, float> f, UTweenAction action)
	{
		action._ease = f;
		return action;
	}

	/// <summary>
	/// Loops the chain: after its last step it starts again from its head.
	/// </summary>
	public static UTweenAction RepeatForever(UTweenAction chain)
	{
		UTweenAction tail = chain;
		while (tail._nextAction != null)
		{
			tail = tail._nextAction;
		}
		tail._repeatNext = chain;
		tail._repeateForever = true;
		return chain;
	}
}
