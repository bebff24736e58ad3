/*
 * Dimmed full-screen backdrop of a tutorial. It fades from transparent to its authored alpha on
 * Start and back to zero on hide; the creating code sets its panel depth and clip region.
 */
using UnityEngine;


public class TutorialOverlay : MonoBehaviour
{

    public UTweenable node;
    public AnchorFullScreen anchor;
    
    private UTweenManager _tween;
    private UTweenManager tween
    {
        get
        {
            if (_tween == null)
            {
                _tween = NGUITools.AddMissingComponent<UTweenManager>(gameObject);
            }

            return _tween;
        }
    }
    
	public UIPanel uipanel
	{
		get{
			return GetComponent<UIPanel>();
		}
	}
    
    /// <summary>
    /// Replaced in Start by the node's authored alpha; 0.8 remains only when node is null.
    /// </summary>
    float targetAlpha = 0.8f;

    // Sets depth for panels
    public void setDepth(int depth)
    {
        uipanel.depth = depth;
    }

    // Hide animation
    public void hide()
    {
        // Only fades the backdrop; the parent Tutorial destroys the object.
        tween.runAction(node, UTweenAction.FadeToWidget(0.15f, 0.0f));
    }
    
    void Start()
    {
        if (node != null)
        {
            targetAlpha = node.getAlphaWidget();
            node.setAlphaWidget(0.0f);

            tween.runAction(node, UTweenAction.FadeToWidget(0.15f, targetAlpha));
        }   
    }
}
