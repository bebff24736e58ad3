/*
 * Parses dialog definitions from JSON into a tree of dialogs, scenes and layers, and plays a
 * dialog on the level-selection scene before a level starts. DialogOverlay.showDialogBeforeLevel
 * looks up a Dialog keyed by the player's next level. If there is none, the callback runs at once;
 * otherwise a DialogRunner checks the stored shown flag and creates a DialogOverlay. The overlay
 * advances one scene per background or continue click, hiding the previous widget before it builds
 * the next one from the scene's text and sprite layers. After the last scene it hides and destroys
 * itself and fires signalOnFinish, which makes the runner invoke and clear its callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


#region Dialog json data

// Base class for layer
public class DialogLayer : JSONSupport
{

    public enum Type
    {
        Text,
        Sprite,
        Unknown
    }

    // Type of the layer
    public Type type = Type.Unknown;

    // Type specific stuffs
    public int x;
    public int y;

    // Text
    public string text;

    // Image 
    public bool flip_x;
    public string sprite;

    /// <summary>
    /// A "type" other than "text" or "sprite" leaves Type.Unknown, so only x and y are read and
    /// createScene ignores the layer.
    /// </summary>
    public override void fromJSON(JSONObject obj)
    {
        string srt_type = obj.getString("type");
        if (srt_type == "text")
        {
            type = Type.Text;
            text = obj.getString("text");
        }
        else if (srt_type == "sprite")
        {
            type = Type.Sprite;
            sprite = obj.getString("sprite");
            flip_x = obj.getBool("flip_x");
        }

        // x and y are read for every layer type, but showContent places the box with getDialogY
        // instead.
        x = obj.getInt("x");
        y = obj.getInt("y");
    }
}

public class DialogScene : JSONSupport
{
    public List<DialogLayer> layers;

    public override void fromJSON(JSONObject obj)
    {
        // Layer order matters, because createScene keeps the last text layer and the last sprite
        // layer it finds.
        layers = JSONArray.read<DialogLayer>(obj.getArray("layers"));
    }
}

public class Dialog : JSONSupport
{
    public bool showOnce;
    public bool levelArrow;
    public string dialogId = string.Empty;
    public List<DialogScene> scenes; 

    public override void fromJSON(JSONObject obj)
    {
        showOnce = obj.getBool("showOnce");
        levelArrow = obj.getBool("levelArrow");
        dialogId = obj.getString("dialogId");

        scenes = JSONArray.read<DialogScene>(obj.getArray("scenes"));
    }
}
#endregion

// Dialog logic
public class DialogRunner
{

    public Dialog dialog_info;
    public int next_level;
    public ChooseLevelScene scene;
    public CallbackVoid callback;

    /// <summary>
    /// Runs the callback at most once: clearing it after the call makes later calls do nothing, and
    /// the scene reference is dropped at the same time.
    /// </summary>
    void finishDialog()
    {
        if (callback != null)
        {
            callback();
            callback = null;
            scene = null;
        }
    }

    // Returns true if the dialog was shown already
    bool isDialogShown(int level_id, Dialog dialog_info)
    {
        // The key joins level id and dialogId, so level 7 with dialogId "intro" reads
        // "dialog_lv_7intro". A missing key defaults to 0, and any stored value above 0 counts as
        // shown.
        return KeyValue.readInt("dialog_lv_" + level_id + dialog_info.dialogId, 0) > 0;
    }

    // Mark the dialog as shown
    void markDialogAsShown(int level_id, Dialog dialog_info)
    {
        KeyValue.writeInt("dialog_lv_" + level_id + dialog_info.dialogId, 1);
    }

    // Starts the dialog
    public void runDialog()
    {
        // Only showOnce dialogs are suppressed; other dialogs are still marked but play every
        // time.
        if (dialog_info.showOnce && isDialogShown(next_level, dialog_info))
        {
            finishDialog();
            return;
        }

        DialogOverlay overlay = DialogOverlay.create(scene, dialog_info);
        overlay.signalOnFinish.AddListener(() =>
        {
            finishDialog();
        });

        // The flag is written when the overlay is created, not when it finishes, so a dialog
        // abandoned midway still counts as shown.
        markDialogAsShown(next_level, dialog_info);
    }
}

public class DialogOverlay : MonoBehaviour
{
    public ChildPrefab prefabDialogSceneLeft;
    public ChildPrefab prefabDialogSceneRight;
    public GGButton background;

    public Sprite heroPositive;
    public Sprite heroNegative;

    public TutorialOverlay overlay;

    /// <summary>
    /// The TutorialGirl on screen, or null once its hide has started.
    /// </summary>
    private TutorialGirl activeWidget;
    private Dialog dialog;
    /// <summary>
    /// Index of the scene that showNextScene will show next. After scene i is shown it holds i+1,
    /// which getDialogY reads.
    /// </summary>
    private int next_scene;
    /// <summary>
    /// Stops a click that arrives during the closing animation from starting a second hide or
    /// firing signalOnFinish twice.
    /// </summary>
    private bool hide_started;

    [NonSerialized]
    public SignalVoid signalOnFinish = new SignalVoid();
    /// <summary>
    /// Offset in local units; getDialogY returns plus or minus this value so that successive text
    /// boxes alternate height.
    /// </summary>
    public float MoveDialogUp = 100;

    // Вызывает callback когда скроет полностью и удалит себя
    public void hideAndRemove(CallbackVoid callback)
    {
        // The overlay fade and the widget hide start together. Only the widget's hide completion
        // destroys this object and runs the callback.
        overlay.hide();
        hideActiveWidget(() =>
        {
            NGUITools.Destroy(gameObject);
            callback();
        });
    }

    void init(ChooseLevelScene scene, Dialog dialog_info)
    {
        dialog = dialog_info;
        next_scene = 0;

        // Background clicks advance the dialog, as does each widget's continue button, so either
        // input moves it on.
        background.signalOnClick.AddListener(showNextScene);
        showNextScene();
    }
    
    // Скрывает активный виджет
    void hideActiveWidget(CallbackVoid callback)
    {
        if (activeWidget == null)
        {
            callback();
            return;
        }

        // activeWidget is cleared as soon as the hide starts, so the next scene can assign a new
        // widget while the old one is still animating out.
        activeWidget.hide(callback);
        activeWidget = null;
    }

    void showNextScene()
    {
        // Show regular scene
        if (next_scene < dialog.scenes.Count)
        {
            // The index is increased before createScene runs, so getDialogY sees the updated
            // count.
            var scene = dialog.scenes[next_scene];
            next_scene++;
            createScene(scene);
            return;
        }

        // Dialog has ended
        onDialogEnd();
    }

    // Возвращает вертикальную позицию для текущей реплики
    float getDialogY()
    {
        // Everything on top
        if (dialog.scenes.Count == 1)
            return 0.0f;

        // Alternate
        if (next_scene % 2 == 0)
            return -MoveDialogUp;

        // Parity trace: after scene 0 next_scene is 1 (odd), giving +MoveDialogUp; after scene 1
        // it is 2, giving -MoveDialogUp. A single-scene dialog stays at 0.
        return MoveDialogUp;
    }

    void showContent(DialogLayer text_layer, DialogLayer image_layer)
    {
        // Move the text box out from under the bar
        float new_y = getDialogY();

        // A negative y selects the right-hand prefab, so the boxes alternate sides as well as
        // heights; a y of 0 uses the left one.
        ChildPrefab prefab = prefabDialogSceneLeft;
        if (new_y < 0)
            prefab = prefabDialogSceneRight;
            
        {
            // The prefab's parent is moved, not the widget, so the instance created below inherits
            // the offset.
            Transform tr = prefab.parent.transform;
            Vector3 pos = tr.localPosition;
            pos.y = new_y;
            tr.localPosition = pos;
        }

        // Removes the instance left from an earlier scene under this parent before creating the
        // new widget.
        NGUITools.DestroyChildren(prefab.parent.transform);
        activeWidget = prefab.create<TutorialGirl>();

        activeWidget.label.text = Translation._(text_layer.text);
        activeWidget.continueButton.signalOnClick.AddListener(showNextScene);
        // The hero is mirrored only when the sprite layer sets flip_x.
        activeWidget.heroSprite.flip = UIBasicSprite.Flip.Nothing;
        if (image_layer != null && image_layer.flip_x)
            activeWidget.heroSprite.flip = UIBasicSprite.Flip.Horizontally;
        if (image_layer != null)
        {
            // Only these two names map to hero sprites; any other name keeps the prefab's own
            // sprite.
            if (image_layer.sprite == "dialog-hero-positive")
            {
                activeWidget.heroSprite.sprite2D = heroPositive;
            }
            else if (image_layer.sprite == "dialog-hero-negative")
            {
                activeWidget.heroSprite.sprite2D = heroNegative;
            }
        }
    }

    // Создаёт сцену
    void createScene(DialogScene scene)
    {

        // Hide active widget and then show new one
        hideActiveWidget(() =>
        {

            DialogLayer text_layer = null;
            DialogLayer image_layer = null;

            foreach (var l in scene.layers)
            {
                if (l.type == DialogLayer.Type.Text)
                    text_layer = l;

                if (l.type == DialogLayer.Type.Sprite)
                    image_layer = l;
            }

            // A scene with no text layer is skipped by calling showNextScene again. If every
            // remaining scene lacks text, this reaches onDialogEnd.
            if (text_layer == null)
            {
                Debug.LogWarning("No text in dialog found");
                showNextScene();
                return;
            }

            showContent(text_layer, image_layer);
        });
    }

    void onDialogEnd()
    {
        if (hide_started)
            return;

        hide_started = true;

        hideAndRemove(() =>
        {
            signalOnFinish.Invoke();
        });        
    }
	
	public static DialogOverlay create(ChooseLevelScene scene, Dialog dialog_info)
    {
        // The overlay prefab comes from the scene and is parented under it; init shows the first
        // scene immediately.
        GameObject overlay_go = NGUITools.AddChild(scene.gameObject, scene.prefabDialogOverlay);

        var dialogOverlay = overlay_go.GetComponent<DialogOverlay>();

        dialogOverlay.init(scene, dialog_info);

        return dialogOverlay;
    }

	public static void showDialogBeforeLevel(ChooseLevelScene choose_level_scene, CallbackVoid callback)
	{
		Collection collection = choose_level_scene._params.collection;
		int next_level = LevelManager.Instance.playerNextLevel;
		// Dialogs are keyed by level number in the current collection's dialogs map.
		if (collection.dialogs.ContainsKey(next_level))
		{
			Dialog dialog_info = collection.dialogs[next_level];

			DialogRunner runner = new DialogRunner();
			runner.dialog_info = dialog_info;
			runner.next_level = next_level;
			runner.scene = choose_level_scene;
			runner.callback = callback;

			runner.runDialog();
		}
		else
		{
			callback();
		}
	}
}
