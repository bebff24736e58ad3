/*
 * Builds a tutorial overlay from a prefab under a scene or popup. It places the content above the
 * darkening overlay and wires the skip and continue buttons to two signals that callers subscribe
 * to. _create does the shared setup, and createExtended adds options to hide the skip button and
 * to place a pointing arrow. hide fades the overlay and destroys the object once the content's
 * hide animation finishes.
 */
using System;
using UnityEngine;

public class Tutorial : MonoBehaviour
{

    public TutorialContent content;
    public TutorialOverlay overlay;
    public TableRenderer tableRenderer;
	[NonSerialized]
    public SignalVoid signalSkipTutorialClick = new SignalVoid();
	[NonSerialized]
    public SignalVoid signalContinueTutorialClick = new SignalVoid();

    public string tutorialText
    {
        // Reading girl creates the girl widget on first use, so noContinuePrefab must already be
        // set; _create sets it before anything reads girl.
        set { content.girl.label.text = value; }
    }

    // Hide the overlay
    public void hide()
    {
        overlay.hide();

        // Destroy self once the content is hidden
        content.hide(destroySelf);
    }

    // Удаление самого себя.
    void destroySelf()
    {
        NGUITools.Destroy(gameObject);
    }

    private const float GirlY_Top            = 322f;
    private const float GirlY_Center         = -32f;
    private const float GirlY_Bottom         = -229f;
    private const float GirlY_UpperEdge      = 145f;

    /// <summary>
    /// Indexed by the integer value of TutorialGirlPosition, so the array order is tied to that
    /// enum's values.
    /// </summary>
    static float[] GirlY = new float[] {
        GirlY_Top,
        GirlY_Center,
        GirlY_Bottom,
        GirlY_UpperEdge
    };

    static Tutorial _create(GameObject parent, int parent_depth, GameObject tutorial_prefab, bool no_continue_prefab = false, TutorialGirlPosition girl_position = TutorialGirlPosition.Default)
    {
        // Create the overlay
        GameObject tutorial_go = NGUITools.AddChild(parent, tutorial_prefab);

        // Get the Tutorial class
        Tutorial ret = tutorial_go.GetComponent<Tutorial>();
        // Must be set before content.girl is first read below, because the girl getter chooses its
        // prefab from this flag only once.
        ret.content.noContinuePrefab = no_continue_prefab;

        // Set repositioning settings
        ret.content.setDepth(parent_depth + 6);
        ret.overlay.setDepth(parent_depth + 5);
        ret.content.anchor.AttachTo(parent);
        ret.overlay.anchor.AttachTo(parent);

        // Attach signals
        var button = ret.content.skipButton;
        if (button != null)
            button.signalOnClick.AddListener(ret.signalSkipTutorialClick);

        var cont_button = ret.content.girl.continueButton;
        if (cont_button != null)
            cont_button.signalOnClick.AddListener(ret.signalContinueTutorialClick);
                

        // Default keeps the prefab's position. Any other value moves the girl's parent to GirlY at
        // that index; for example, index 2 gives y = -229.
        if (girl_position != TutorialGirlPosition.Default)
        {
            float y = GirlY[(int) girl_position];
            Transform tr = ret.content.girlPrefab.parent.transform;
            Vector3 pos = tr.localPosition;
            pos.y = y;
            tr.localPosition = pos;
        }

        return ret;
    }

    public static Tutorial createExtended(ISceneLayer scene, GameObject prefab,
        bool showContinue = true, TutorialGirlPosition girlPosition = TutorialGirlPosition.Default,
        bool showSkip = true,
        bool tutorialArrow = false, float tutorialArrowAngle = 0.0f, float tutorialArrowSize = 50.0f, Vector2 tutorialArrowPosition = default(Vector2)
    )
    {
        Tutorial tutorial = _create(scene.gameObject, scene.myDepth, prefab, !showContinue, girlPosition);
        // Reading skipButton creates the button if it is absent, so hiding it still instantiates
        // it.
        if (!showSkip)
            tutorial.content.skipButton.gameObject.SetActive(false);

        tutorial.content.showTutorialArrow = tutorialArrow;
        // The arrow is positioned only when requested; whether it is active is decided later in
        // TutorialContent.Start.
        if (tutorialArrow)
            tutorial.content.positionTutorialArrow(tutorialArrowPosition, tutorialArrowAngle, tutorialArrowSize);

        return tutorial;
    }

    // Создаёт обучение на сцене.
    public static Tutorial create(GameScene scene, GameObject tutorial_prefab)
    {
        return _create(scene.gameObject, scene.myDepth, tutorial_prefab, false);
    }

    public static Tutorial create(PopUp popup, GameObject tutorial_prefab)
    {
        return _create(popup.gameObject, popup.myDepth, tutorial_prefab, false);
    }
}
