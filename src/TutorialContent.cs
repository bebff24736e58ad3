/*
 * Holds a tutorial's foreground: the speaking girl, the skip button and an optional arrow. The
 * girl and the skip button are created from child prefabs on first access, and noContinuePrefab
 * chooses which girl prefab is used. On Start the skip button scales in and the arrow is shown or
 * hidden. hide scales the girl and the skip button out and calls back when the skip button's
 * animation ends.
 */
using System;
using UnityEngine;

public class TutorialContent : MonoBehaviour
{

    public AnchorFullScreen anchor;
    [NonSerialized]
    public bool noContinuePrefab;

    private TutorialGirl _girl;
    private CandyButton _skipButton;
    private UTweenable _skip_node;

    public UTweenable skipNode
    {
        get
        {
            if (_skip_node == null)
            {
                // The tween target is added to the skip button's object, so reading this property
                // also creates the button if needed.
                _skip_node = NGUITools.AddMissingComponent<UTweenable>(skipButton.gameObject);
            }

            return _skip_node;
        }
    }

    // Skip button
    public ChildPrefab skipPrefab;
    public CandyButton skipButton
    {
        get
        {
            if (_skipButton == null)
            {
                _skipButton = skipPrefab.create<CandyButton>();
            }

            return _skipButton;
        }
    }
    
    // Girl with speech
    public ChildPrefab girlPrefab;    
    public ChildPrefab girlNoContinuePrefab;

    // Arrow widget
    public bool showTutorialArrow;
    public UIWidget tutorialArrow;

    public TutorialGirl girl
    {
        get
        {
            // The prefab choice is fixed at first access; changing noContinuePrefab afterwards has
            // no effect.
            if (_girl == null)
            {
                if (noContinuePrefab)
                {
                    _girl = girlNoContinuePrefab.create<TutorialGirl>();
                }
                else
                {
                    _girl = girlPrefab.create<TutorialGirl>();
                }                
            }
                
            return _girl;
        }
    }

    // Sets depth for panels
    public void setDepth(int depth)
    {
        GetComponent<UIPanel>().depth = depth;
    }

    // Hide animation
    public void hide(CallbackVoid callback)
    {
        // Hide girl (and skip button)
        girl.hide();
        // The callback is chained after the skip button's 0.2 s shrink, which is longer than the
        // girl's 0.15 s hide.
        girl.tween.runAction(skipNode,
                  UTweenAction.ScaleTo(0.2f, 0f)
                  .then(UTweenAction.CallFunc(callback))
        );
    }
    
    public void positionTutorialArrow(Vector2 postion, float angle, float size)
    {
        if (tutorialArrow != null)
        {
            var transform = tutorialArrow.transform;
            var transformPosition = transform.localPosition;
            transformPosition.x = postion.x;
            transformPosition.y = postion.y;
            transform.localPosition = transformPosition;

            // size sets only the height; TutorialArrow.fitSize later copies size from its rotated
            // child.
            tutorialArrow.height = Mathf.RoundToInt(size);

            var tutorialArrowControl = tutorialArrow.gameObject.GetComponent<TutorialArrow>();
            // The angle is stored on the arrow component and applied when that component's Start
            // runs.
            tutorialArrowControl.angle = angle;
        }
    }

    void Start()
    {
        // Starts at 2% scale and grows to full size over 0.7 s with an overshooting ease.
        skipNode.setScale(new Vector2(0.02f, 0.02f));
        girl.tween.runAction(
            skipNode, 
            UTweenAction.Ease(Easing.EaseOutBack, UTweenAction.ScaleTo(0.7f, 1f))
        );

        if( tutorialArrow != null )
            tutorialArrow.gameObject.SetActive(showTutorialArrow);
    }

}
