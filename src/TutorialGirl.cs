/*
 * Speech-bubble widget with text, a continue button and a hero sprite. It pops in on Start and
 * shrinks out on hide, using a tween manager and node that are added to its own object on first
 * use.
 */
using UnityEngine;

public class TutorialGirl : MonoBehaviour {

    private UTweenManager _tween;
    public UTweenManager tween
    {
        get
        {
            if(_tween == null)
            {
                _tween = NGUITools.AddMissingComponent<UTweenManager>(gameObject);
            }

            return _tween;
        }
    }

    private UTweenable _node;
    public UTweenable node
    {
        get
        {
            if (_node == null)
            {
                _node = NGUITools.AddMissingComponent<UTweenable>(gameObject);
            }

            return _node;
        }
    }

    public UILabel label;
    public CandyButton continueButton;
    public UI2DSprite heroSprite;

    // Hide animation
    public void hide(CallbackVoid callback = null)
    {
        // Shrinks to zero over 0.15 s; a callback, when given, runs only after the shrink
        // completes.
        UTweenAction action = UTweenAction.ScaleTo(0.15f, 0f);

        if (callback != null)
        {
            action = action.then(UTweenAction.CallFunc(callback));
        }

        tween.runAction(node, action);
    }

    void Start()
    {
        // Same pop-in as the skip button: from 2% scale to full size over 0.7 s with an overshoot.
        node.setScale(new Vector2(0.02f, 0.02f));
        tween.runAction(
            node, 
            UTweenAction.Ease(Easing.EaseOutBack, UTweenAction.ScaleTo(0.7f, 1f))
        );
    }
}
