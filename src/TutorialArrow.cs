/*
 * Drives a pointing arrow. It sizes the moving widget to match the rotated child, rotates it to
 * angle, and, unless animation is disabled, loops a horizontal back-and-forth nudge. It also runs
 * in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TutorialArrow : MonoBehaviour
{
    public UTweenManager tween;
    public UTweenable rotate;
    public UTweenable move;
    public bool disableAnimation = false;
    public float angle = 0.0f;
    public float animateAmplitude = 0.1f;

    private UIWidget _moveWidget;
    private UIWidget moveWidget
    {
        get
        {
            // The widget is looked up on first access and cached after that.
            if(_moveWidget == null)
            {
                _moveWidget = move.GetComponent<UIWidget>();
            }

            return _moveWidget;
        }
    }
    
    void fitSize()
    {
        var moveWidget = this.moveWidget;
        var rotateWidget = rotate.GetComponent<UIWidget>();

        moveWidget.width = rotateWidget.width;
        moveWidget.height = rotateWidget.height;       
    }

    // Use this for initialization
	void Start () 
    {        
        fitSize();

        if (!disableAnimation)
        {            
            // The nudge distance scales with width: a widget 150 wide with amplitude 0.1 moves 15
            // units right and then back to 0, each leg taking 0.8 s.
            Vector2 moveVector = new Vector2(moveWidget.width * animateAmplitude, 0.0f);
            UTweenAction action = UTweenAction.RepeatForever(
                UTweenAction.MoveTo(0.8f, moveVector).
                then(
                    UTweenAction.MoveTo(0.8f, new Vector2(0.0f, 0.0f))
                )
            );
            tween.runAction(move, action);
        }

        // The rotation is applied after fitSize, using whatever angle positionTutorialArrow stored
        // before Start ran.
        rotate.setRotation(angle);
	}
}
