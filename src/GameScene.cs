/*
 * Base class for additively loaded scene layers that hand over from one to the next. openScene or
 * openSceneAsync records the expected scene type and a callback, and the new scene's Awake checks
 * its type, takes over as the active scene, fades itself in and destroys the old scene with its
 * registered pop-ups once the fade ends. Only one open can be pending; further requests are
 * dropped until the new scene awakes. Each scene also holds a block counter, a panel depth taken
 * from a shared counter and lazily built purchase and lives routes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GameScene : ISceneLayer
{
	public static GameScene activeScene { get { return _active_scene; } }
	private static GameScene _active_scene;

  public LoadingOverlay loading;

  public delegate void Callback<T> (T scene) where T : GameScene;

  private static Type _next_scene_type;
  private static bool _is_scene_pending;
  private static GameScene.Callback<GameScene> _next_callback;

  private int blocked;
  private BuyInnerProductRoute _buyInnerProductRoute;
  private BuyCoinsRoute _buyCoinsRoute;
  private PaymentRoute _paymentRoute;
  private LivesRoute _livesRoute;
  private ProcessPendingPaymentsRoute _processPendingPaymentsRoute;
  private BuyBoosterRoute _buyBoosterRoute;

	private bool _is_active = true;
	public bool isActive { get { return _is_active; } }

  private List<GameObject> _children = new List<GameObject>();

  public virtual void Awake ()
  {
    // A pending open means this scene was loaded through openScene or openSceneAsync; a scene of
    // any other type is destroyed and the pending state stays set.
    if (_is_scene_pending) 
    {
      if (this.GetType() != _next_scene_type) 
      {
        Debug.LogError ("Scene of wrong type created", this);
        Destroy (this.gameObject);
        return;
      }

      _is_scene_pending = false;
      _next_scene_type = null;

      if (_active_scene) 
      {
        GameScene old_scene = _active_scene;

        _active_scene = null;
        // The old scene stays visible under the fade and is destroyed only when the tween
        // finishes, though it is marked inactive at once.
        startFadeIn (old_scene);
        old_scene._is_active = false;
      }

      _active_scene = this;
      GameScene.Callback<GameScene> callback = _next_callback;
      _next_callback = null;
      callback(this);

      UIPanel panel = GetComponent<UIPanel>();
      // Requires a UIPanel on this object; each handed-over scene gets a higher depth so it draws
      // above the previous one.
      panel.depth = NextDepth;
      myDepth = panel.depth;
    }
    else 
    {
      // With nothing pending, only the first scene may become active; a second unplanned scene is
      // destroyed.
      if (_active_scene) 
      {
        Debug.LogError ("Scene without parent", this);
        Destroy(this.gameObject);
      }
      else
      {
        _active_scene = this;
      }
    }
  }

  private void startFadeIn (GameScene old_scene) 
  {
    TweenAlpha tween_alpha = this.gameObject.AddComponent<TweenAlpha>();
    tween_alpha.duration = 0.2f;
    tween_alpha.from = 0;
    tween_alpha.to = 1;
    EventDelegate on_end = new EventDelegate(delegate() 
    {
      foreach (GameObject obj in old_scene._children)
      {
        GameObject.Destroy(obj);
      }
      GameObject.Destroy(old_scene.gameObject);
    });    
    tween_alpha.onFinished.Add(on_end);
  }

  public void registerPopUp (PopUp pop_up) 
  {
    _children.Add(pop_up.gameObject);
  }

  public void unregisterPopUp (PopUp pop_up) 
  {
    _children.Remove(pop_up.gameObject);
  }


  private static bool planSceneOpen<T> (Callback<T> callback) where T : GameScene
  {
    if (_is_scene_pending)
    {
      return false;
    }

    _is_scene_pending = true;

    // Wraps the typed callback so Awake can call it with a GameScene; a null callback is allowed.
    _next_callback = delegate(GameScene scene) 
    {
      if (callback != null) 
      {
        callback ((T)scene);
      }
    };

    _next_scene_type = typeof(T);

    return true;
  }

  protected static void openSceneAsync<T> (string name, Callback<T> callback) where T : GameScene
  {
    if (planSceneOpen(callback))
    {
    	SceneManager.LoadSceneAsync (name, LoadSceneMode.Additive);
    }
  }

  protected static void openScene<T> (string name, Callback<T> callback) where T : GameScene
  {
    if (planSceneOpen(callback))
    {
    	SceneManager.LoadScene (name, LoadSceneMode.Additive);
    }
  }


  private static int  _next_depth = 10;

  public static int NextDepth 
  { 
    get 
    { 
      // Adds 5 before returning, so starting from 10 the first call gives 15 and the next gives
      // 20.
      return _next_depth += 5; 
    }
  }

  public static int TopMostDepth 
  {
    get
    { 
      // Reads the counter without advancing it, giving a depth 1000 above the last one handed out.
      return _next_depth + 1000;
    }
  }

  //	Scene blocking
  public void blockScene ()
  {
    ++blocked;
  }

  public void unblockScene()
  {
    --blocked;
    // Extra unblock calls clamp at zero, so blocked never goes negative.
    if (blocked < 0)
      blocked = 0;
  }

  public bool isBlocked {
    get 
    {
      return blocked > 0;
    }
  }

  // General Purpuse Routes
  public BuyInnerProductRoute buyInnerProductRoute {
    get 
    {
      if (_buyInnerProductRoute == null)
        _buyInnerProductRoute = new BuyInnerProductRoute (this);

      return _buyInnerProductRoute;
    }
  }

  public BuyCoinsRoute buyCoinsRoute {
    get 
    {
      if (_buyCoinsRoute == null)
        _buyCoinsRoute = new BuyCoinsRoute (this);
      return _buyCoinsRoute;
    }
  }

  public PaymentRoute paymentRoute {
    get 
    {
      if (_paymentRoute == null)
        _paymentRoute = new PaymentRoute (this);
      return _paymentRoute;
    }
  }

  public LivesRoute livesRoute {
    get 
    {
      if (_livesRoute == null)
        _livesRoute = new LivesRoute (this);
      return _livesRoute;
    }
  }

  public ProcessPendingPaymentsRoute processPendingPaymentsRoute {
    get 
    {
      if (_processPendingPaymentsRoute == null)
        _processPendingPaymentsRoute = new ProcessPendingPaymentsRoute (this);
      return _processPendingPaymentsRoute;
    }
  }

  public BuyBoosterRoute buyBoosterRoute {
    get 
    {
      if (_buyBoosterRoute == null)
        _buyBoosterRoute = new BuyBoosterRoute (this);
      return _buyBoosterRoute;
    }
  }
}
