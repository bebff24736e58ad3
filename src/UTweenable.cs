using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The node a UTweenManager animates: the local position, scale and z rotation of its transform
/// and the alpha of the UIWidget on the same object.
/// </summary>
public class UTweenable : MonoBehaviour
{
	internal List<UTweenAction> _actions = new List<UTweenAction>();
	internal UTweenManager _manager;

	public void setPosition(Vector2 position)
	{
		Vector3 local = transform.localPosition;
		local.x = position.x;
		local.y = position.y;
		transform.localPosition = local;
	}

	public Vector2 getPosition()
	{
		Vector3 local = transform.localPosition;
		return new Vector2(local.x, local.y);
	}

	public void setScale(Vector2 scale)
	{
		Vector3 local = transform.localScale;
		local.x = scale.x;
		local.y = scale.y;
		transform.localScale = local;
	}

	public Vector2 getScale()
	{
		Vector3 local = transform.localScale;
		return new Vector2(local.x, local.y);
	}

	public void setRotation(float degrees)
	{
		transform.localEulerAngles = new Vector3(0, 0, degrees);
	}

	public float getRotation()
	{
		return transform.localEulerAngles.z;
	}

	public void setAlphaWidget(float alpha)
	{
		GetComponent<UIWidget>().alpha = alpha;
	}

	public float getAlphaWidget()
	{
		return GetComponent<UIWidget>().alpha;
	}

	internal void onActionAttachOnNode(UTweenAction action)
	{
		_actions.Add(action);
		action.start(this);
	}

	internal void onActionDetachFromNode(UTweenAction action)
	{
		_actions.Remove(action);
	}

	void OnDestroy()
	{
		// A destroyed node takes its running actions out of the manager.
		if (_manager != null)
		{
			_manager.stopAllActions(this);
		}
	}
}
