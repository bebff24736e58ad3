/*
 * Drives tween actions frame by frame. runAction either fires an immediate action at once or
 * attaches the action to its tweenable node and adds it to the running list. Update subtracts the
 * frame time from every running action and advances the tweens, then removes expired actions and
 * finishes them, which snaps each tween to its end, detaches it, queues its callback and starts
 * any chained or repeated action. Queued callbacks run at the end of the same Update, after every
 * finished action has been handled. A node is meant to belong to one manager; if it belongs to
 * another, the mismatch is logged and this manager takes the node over.
 */
using System.Collections.Generic;
using UnityEngine;

public class UTweenManager : MonoBehaviour
{
    const bool DEBUG_FIND_DUPLICATES = false;

    /// <summary>
    /// Actions advanced each frame; an entry leaves this list only when Update finishes it or when
    /// stopAction removes it.
    /// </summary>
    List<UTweenAction> _running = new List<UTweenAction>();

    /// <summary>
    /// Completes an action that Update has already removed from the running list; a chained next
    /// action takes precedence over repetition, so an action that has both never repeats.
    /// </summary>
    void finishTask(UTweenAction action)
    {
        if (action._tween)
        {
            // Called with 1 before detaching, so the tween rests at its end rather than at the
            // last frame's partial value.
            action.tweenActionSet(1);
        }

        UTweenable node = action._node;
        if (node != null)
            node.onActionDetachFromNode(action);

        if (action._callback != null)
        {
            // The callback is deferred to the callbacks list, which Update runs only after all of
            // this frame's finished actions are handled.
            callbacks.Add(action._callback);
        }

        if (action._nextAction != null)
        {
            runAction(node, action._nextAction);
        } else if (action._repeatNext != null)
        {
            // The count drops before the test, so a count of 1 ends repetition here while a count
            // of 3 continues; _repeateForever ignores the count.
            action._repeatTimes --;

            if (action._repeatTimes > 0 || action._repeateForever)
            {
                runAction(node, action._repeatNext);
            }
        }
    }

    /// <summary>
    /// Immediate actions never enter the running list: the callback runs synchronously and any
    /// chained next action starts at once; _node is set only when there is a callback.
    /// </summary>
    void runImmediateAction(UTweenable node, UTweenAction action)
    {
        if (action._callback != null)
        {
            action._node = node;
            action._callback();
        }

        if (action._nextAction != null)
        {
            runAction(node, action._nextAction);
        }
    }


    /// <summary>
    /// Ignores a null node or action; a nonzero actionTag overwrites the action's tag, and zero
    /// keeps its existing tag.
    /// </summary>
    public void runAction(UTweenable node, UTweenAction action, int actionTag = 0)
    {
        if (node == null || action == null)
        {
            return;
        }

        if (actionTag != 0)
        {
            action.tag = actionTag;
        }

        if (action._immediate)
        {
            runImmediateAction(node, action);
        } else
        {
            // If another manager already owns the node, the mismatch is logged and ownership
            // passes to this manager.
            if (node._manager != null && node._manager != this)
            {
                Debug.LogError("Animation one Tweenable in different managers=" + node.gameObject.name);
            }

            node._manager = this;
            node.onActionAttachOnNode(action);
            _running.Add(action);
        }
    }

    /// <summary>
    /// Timer with no node: the action goes straight into the running list, and when it expires
    /// finishTask skips detaching and queues the callback for the end of that Update.
    /// </summary>
    public void delayTime(float delay, CallbackVoid callback)
    {
        UTweenAction action = UTweenAction.DelayTime(delay);
        action._callback = callback;
        _running.Add(action);
    }

    /// <summary>
    /// Removes without finishing, so no end value, callback, chained action or repeat runs.
    /// </summary>
    public void stopAction(UTweenAction action, UTweenable node)
    {
        _running.Remove(action);
        if (node != null)
            node.onActionDetachFromNode(action);
    }

    public void stopAllActions(UTweenable node)
    {
        if (node == null)
        {
            return;
        }

        int count = node._actions.Count;
        // Walks from the end, which keeps unvisited indices valid if detaching removes the entry
        // from node._actions.
        for (int i = count - 1; i >= 0; i--)
        {
            stopAction(node._actions[i], node);
        }
    }

    public void stopAllActionsByTag(UTweenable node, int actionTag)
    {
        if (node == null)
        {
            return;
        }

        int count = node._actions.Count;
        // Same backward walk; only actions whose tag equals actionTag are stopped.
        for (int i = count - 1; i >= 0; i--)
        {
            UTweenAction check_action = node._actions[i];
            if (check_action.tag == actionTag)
            {
                stopAction(check_action, node);
            }
        }
    }

    public void stopAllActionsByField(UTweenable node, UTweenAction.Field field)
    {
        if (node == null)
        {
            return;
        }
        
        int count = node._actions.Count;
        // Same backward walk, matching on the action's field instead of its tag.
        for (int i = count - 1; i >= 0; i--)
        {
            UTweenAction check_action = node._actions[i];
            if (check_action._field == field)
            {
                stopAction(check_action, node);
            }
        }
    }

    /// <summary>
    /// Callbacks queued by finishTask during the current Update; cleared at the start of the next
    /// Update that has running actions.
    /// </summary>
    List<CallbackVoid> callbacks = new List<CallbackVoid>();

    void Update()
    {
        // With nothing running, Update returns before it clears or runs any callbacks.
        if (_running.Count == 0)
        {
            return;
        }

        float dt = Time.deltaTime;
        List<int> finished = null;
        if (callbacks.Count > 0)
        {
            callbacks.Clear();
        }

        // The count is taken once; chained actions that finishTask adds below go after it and
        // first advance next frame.
        int count = _running.Count;

        for (int i = 0; i < count; i++)
        {
            UTweenAction action = _running[i];

            action._timeLeft -= dt;
            if (action._tween)
            {
                action.tweenAction();
            }

            // Example: 0.1 left and a dt of 0.15 gives -0.05, so the action is marked finished
            // this frame.
            if (action._timeLeft <= 0)
            {
                if (finished == null)
                {
                    finished = new List<int>();
                }

                finished.Add(i);
            }
        }

        if (finished != null)
        {
            int finishedCount = finished.Count;
            UTweenAction[] actions = new UTweenAction[finishedCount];
            // Removes from the highest index down because the finished indices ascend, so earlier
            // removals can't shift later ones; actions keeps the original order.
            for (int iterator = finishedCount - 1; iterator >= 0; iterator--)
            {
                int index = finished[iterator];
                actions[iterator] = _running[index];
                _running.RemoveAt(index);
            }

            // Finishing waits until every removal is done, since finishTask can append new actions
            // to _running.
            for (int iterator = 0; iterator < finishedCount; iterator++)
            {
                finishTask(actions[iterator]);
            }
        }

        // Callbacks run last, after each finished action has been detached and has started its
        // chained or repeated action.
        for (int iterator = 0; iterator < callbacks.Count; iterator++)
        {
            callbacks[iterator]();
        }
    }
}
