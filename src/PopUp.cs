/*
 * Base class for pop-ups loaded as additive scenes. openPopUp stores the expected type, parent
 * scene and setup callback in static fields, then loads the named scene. The new pop-up's Awake
 * reads those fields, registers with the parent, takes the next depth, runs the callback and wires
 * its close handlers. Only one pop-up can be pending at a time. A pop-up that wakes without a
 * pending request is destroyed while a scene is active. hide unregisters the pop-up, hides its
 * parts and destroys the object once the holder has finished hiding.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopUp : ISceneLayer
{

	public delegate void Callback<T>(T scene) where T : PopUp;
	
	[Header("Common config")]
	public PopUpBackground popUpBackground;
	public BlackOverlay blackOverlay;
	public PopUpHolder popUpHolder;

	public bool hideOnBlackOverlayClick = true;

	[NonSerialized]
	public SignalVoid signalOnClose = new SignalVoid();

	private GameScene _parent_scene;
	private bool _hide_started;

	private static bool _is_scene_pending;
	private static Callback<PopUp> _next_callback;
	private static Type _next_scene_type = null;
	private static GameScene _next_parent;

	public GameScene parentScene { get { return _parent_scene; } }
	public bool hideStarted { get { return _hide_started; } }

	/// <summary>
	/// Reached from the overlay or background close. It fires signalOnClose once, before hiding,
	/// while the pop-up still exists. A direct call to hide() skips signalOnClose.
	/// </summary>
	protected void hideInitiated()
	{
		if (_hide_started)
		{
			return;
		}

		signalOnClose.Invoke();
		hide();
	}

	public void hide()
	{
		if (_hide_started)
		{
			return;
		}
		// Set before the hide steps so that any repeated call returns early.
		_hide_started = true;
		
		if (_parent_scene != null)
		{
			_parent_scene.unregisterPopUp(this);
		}

		if (blackOverlay != null)
		{
			blackOverlay.hide();
		}

		if (popUpBackground != null)
		{
			popUpBackground.hide();
		}

		if (popUpHolder != null)
		{
			popUpHolder.hide(OnHideFinished);
		}
		else
		{
			OnHideFinished();
		}
	}

	void OnHideFinished()
	{
		Destroy(gameObject);
	}

	public void initContent()
	{
		if (blackOverlay != null && hideOnBlackOverlayClick)
		{
			blackOverlay.signalOnClick.AddListener(hideInitiated);
		}
		if (popUpBackground != null)
		{
			popUpBackground.signalOnClose.AddListener(hideInitiated);
			popUpBackground.show();
		}
	}

	public virtual void Awake()
	{
		if (_is_scene_pending)
		{
			// A different type means the loaded scene is not the one requested. It is destroyed,
			// and the pending request stays in place for the expected type.
			if (GetType() != _next_scene_type)
			{
				Debug.LogError("PopUp of wrong type created", this);
				Destroy(gameObject);
			}
			else
			{
				_is_scene_pending = false;
				_next_scene_type = null;
				
				UIPanel panel = GetComponent<UIPanel>();
				panel.depth = GameScene.NextDepth;
				myDepth = panel.depth;
				
				_next_parent.registerPopUp(this);
				_parent_scene = _next_parent;
				_next_parent = null;
				
				// The setup callback runs before initContent, so it can change
				// hideOnBlackOverlayClick before the overlay listener is attached.
				_next_callback(this);
				_next_callback = null;
				
				initContent();
			}
		}
		else
		{
			if (GameScene.activeScene != null)
			{
				Debug.LogError("PopUp without parent", this);
				Destroy(gameObject);
			}
			return;
		}
	}

	public virtual void OnDestroy()
	{
		_parent_scene = null;
	}

	public string title
	{
		set
		{
			if (popUpBackground != null)
			{
				popUpBackground.title = value;
			}
		}
	}
	
	private static bool planPopUpOpen<T>(GameScene parent, Callback<T> callback) where T : PopUp
	{
		// While another pop-up is loading, the request is dropped: no scene loads and the callback
		// never runs.
		if (_is_scene_pending)
		{
			return false;
		}
		
		_is_scene_pending = true;
		_next_callback = delegate (PopUp scene) {
			if (callback != null)
			{
				callback((T)scene);
			}
		};
		_next_scene_type = typeof(T);
		_next_parent = parent;
		
		return true;
	}
	
	public static void openPopUp<T>(GameScene parent, string name, Callback<T> callback) where T : PopUp
	{
		if (planPopUpOpen(parent, callback))
		{
			SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive);
		}
	}
}
