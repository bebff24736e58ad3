/*
 * Builds the scrollable collection map from a Collection. init scales the content widget to the
 * screen, then turns each piece into a child node by its type: sprite, level, bridge, level box or
 * cup. Each node is sized, placed, and has its click signal wired to this map's signals or
 * callback. While building, the map fills dictionaries of level nodes, level-to-piece positions
 * and player photos, which showArrowNearLevel and outside code read later. init has to run before
 * Start, because Start centres the scroll view on the node that was remembered while building.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParallaxBackground : MonoBehaviour {
	#region config

	public UIScrollView scrollView;
	public UIPanel panel;
	public UIWidget content;

	[Header("Prefabs")]
	public GameObject prefabSprite;
	public GameObject prefabLevel;
	public GameObject prefabBridge;
	public GameObject prefabBox;
	public GameObject prefabCup;
	public GameObject mePrefabPhoto;
	public GameObject friendPrefabPhoto;
	public GameObject prefabTutorialArrow;

	/// <summary>
	/// Called with the box's collection id, star tier and node when a level box is clicked; nothing
	/// happens if it is unset.
	/// </summary>
	public CallbackBoxClick callbackBoxClick;
	#endregion 
	
	#region user variables
	private Collection collection;

	/// <summary>
	/// Fixed sizes, in collection units, that replace the piece's own size for level, bridge, box
	/// and cup nodes before alignment.
	/// </summary>
	private const int levelWidth = 100;
	private const int levelHeight = 87;
	private const int levelBoxWidth = 100;
	private const int levelBoxHeight = 101;
	private const int cupWidth = 130;
	private const int cupHeight = 128;

	/// <summary>
	/// Set to each opened level or bridge as pieces are built, so it ends on the last opened one in
	/// piece order.
	/// </summary>
	private ParallaxNode nextLevel;

	public SignalInt signalOnLevelClick = new SignalInt();
	public SignalVoid signalOnCollectionInProgressClick = new SignalVoid();
	public SignalInt signalCupClicked = new SignalInt();

	private float _parallax_scale = 1f;
	/// <summary>
	/// Keyed by level id and filled by level pieces only.
	/// </summary>
	public Dictionary<int, ParallaxNode> _level_icons = new Dictionary<int, ParallaxNode>();
	/// <summary>
	/// Maps a level id to the piece that arrows should attach to. Bridges also register their next
	/// level, or the collection's last level, and a later piece overwrites an earlier entry with
	/// the same id.
	/// </summary>
	public Dictionary<int, Collection.Piece> _level_obj = new Dictionary<int, Collection.Piece>();
	public Dictionary<int, WebSprite> _level_photos = new Dictionary<int, WebSprite>();
	[System.NonSerialized]
	public WebSprite _my_photo;

	private UTweenManager _tween;
	/// <summary>
	/// Adds a UTweenManager on first access if the object lacks one, then reuses it.
	/// </summary>
	public UTweenManager tween {
		get {
			if (_tween == null) {
				_tween = gameObject.AddMissingComponent<UTweenManager>();
			}
			return _tween;
		}
	}

	[System.NonSerialized]
	public bool isEnabled = true;
	#endregion

	public void init(Collection collection) {
		this.collection = collection;

		// Width of a frame 900 units tall at the screen's aspect ratio; a 1920x1080 screen gives
		// 900 / 1080 * 1920 = 1600.
		float frame_ratio = 900.0f / Screen.height * Screen.width;
		// Scale from collection units to map units; a collection 800 wide on that screen gets 1600
		// / 800 = 2, so the map exactly fills the frame width.
		_parallax_scale = frame_ratio / collection.width;

		content.width = Mathf.CeilToInt(collection.width * _parallax_scale);
		content.height = Mathf.CeilToInt(collection.height * _parallax_scale);

		foreach (Collection.Piece piece in collection.pieces) {
			initPiece(piece);
		}
	}
	
	private void spriteProcessor(Collection.Piece obj) {
		GameObject go_sprite = NGUITools.AddChild(content.gameObject, prefabSprite);
		ParallaxSprite node = go_sprite.GetComponent<ParallaxSprite>();
		node.sprite.sprite2D = collection.parallaxResources.getTexture(obj.sprite);
		alignPieceNode(node, obj);
	}
	
	private void levelProcessor(Collection.Piece obj) {
		GameObject go_sprite = NGUITools.AddChild(content.gameObject, prefabLevel);
		
		ParallaxLevel level = go_sprite.GetComponent<ParallaxLevel>();
		// Level layout ignores the piece's own size and anchor, and uses the fixed level size with
		// a bottom-left anchor instead.
		obj.width = levelWidth; 
		obj.height = levelHeight;
		obj.anchorX = 0;
		obj.anchorY = 0;
		
		level.init(collection.getLevel(obj.id));
		level.dragScrollView(scrollView);
		alignPieceNode(level, obj);
		level.signalOnLevelClick.AddListener(onLevelClick);
		// level.init sets isOpened, so this check has to come after it.
		if (level.isOpened) {
			nextLevel = level;
		}
		_level_icons[obj.id] = level;
		_level_obj[obj.id] = obj;

		initLevelPhotos(obj.id, obj);
	}

	/// <summary>
	/// Shows only the first player listed for the level, using the isMe prefab or the friend
	/// prefab, and positions the photo against the given piece. Levels with no players get no
	/// photo.
	/// </summary>
	private void initLevelPhotos(int id, Collection.Piece obj) {
		List<PlayerShort> photos = LevelManager.Instance.getFriendsOnLevel(id);
		if (photos.Count > 0) {
			PlayerShort first_photo = photos[0];

			GameObject go_photo = null;
			if (first_photo.isMe) {
				go_photo = NGUITools.AddChild(content.gameObject, mePrefabPhoto);
			} else {
				go_photo = NGUITools.AddChild(content.gameObject, friendPrefabPhoto);
			}
			WebSprite photo = go_photo.GetComponent<WebSprite>();
			photo.putInCache = true;
			photo.spriteUrl = first_photo.photo;
			_level_photos[id] = photo;

			attachLevelPlayerPhoto(photo.GetComponent<UIWidget>(), obj, 0);
			if (first_photo.isMe) {
				_my_photo = photo;
			}
		}
	}

	public void attachLevelPlayerPhoto(UIWidget photo, Collection.Piece obj, int i) {
		Collection.Piece piece = getFriendPhotoPosition(obj, i);
		alignPieceNode(photo, piece);
	}

	/// <summary>
	/// Returns a 40x40 piece offset 85 right and 80 up from the anchor piece, and anchorY 0.5 moves
	/// it down by half its height. For a piece at (100, 200), the photo's bottom-left lands at
	/// (185, 260) before scaling.
	/// </summary>
	private Collection.Piece getFriendPhotoPosition(Collection.Piece obj, int i) {
		return new Collection.Piece {
			anchorX = 0.0f,
			anchorY = 0.5f,
			width = 40,
			height = 40,
			x = obj.x + 85,
			y = obj.y + 80
		};
	}
	
	private void bridgeProcessor(Collection.Piece obj) {
		GameObject go_sprite = NGUITools.AddChild(content.gameObject, prefabBridge);
		
		ParallaxBridge bridge = go_sprite.GetComponent<ParallaxBridge>();
		obj.width = levelWidth; 
		obj.height = levelHeight;
		obj.anchorX = 0;
		obj.anchorY = 0;
		
		bridge.init(obj.collectionId);
		bridge.dragScrollView(scrollView);
		alignPieceNode(bridge, obj);
		bridge.signalOnBridgeClick.AddListener(onBridgeClick);
		if (bridge.isOpened) {
			nextLevel = bridge;
		}

		// add level photos to icons
		if (obj.nextLevelId > 0) {			
			// The photo for the level after this bridge is drawn next to the bridge, and arrows
			// for that level point at the bridge.
			int nextLevelId = obj.nextLevelId;
			initLevelPhotos(nextLevelId, obj);
			_level_obj[nextLevelId] = obj;
		} else if (obj.collectionId != 0) {
			// A bridge with no next level but with a collection id stands in for that collection's
			// last level when arrows are placed.
			int lastLevelId = LevelManager.Instance.getCollectionLastLevel(obj.collectionId);
			_level_obj[lastLevelId] = obj;
		}
	}
	
	private void levelBoxProcessor(Collection.Piece obj) {
		GameObject go_sprite = NGUITools.AddChild(content.gameObject, prefabBox);
		
		ParallaxBox box = go_sprite.GetComponent<ParallaxBox>();
		obj.width = levelBoxWidth; 
		obj.height = levelBoxHeight;
		obj.anchorX = 0;
		obj.anchorY = 0;
		
		box.init(obj.collectionId, obj.boxStars);
		box.dragScrollView(scrollView);
		alignPieceNode(box, obj);

		// The lambda captures this piece and box, so the callback receives the values of the box
		// that was clicked.
		box.signalOnBoxClick.AddListener(() => {
			if (callbackBoxClick != null) {
				callbackBoxClick(obj.collectionId, obj.boxStars, box);
			}
		});
	}

	private void cupProcessor(Collection.Piece obj) {
		GameObject go = NGUITools.AddChild(content.gameObject, prefabCup);

		ParallaxCup cup = go.GetComponent<ParallaxCup>();
		obj.width = cupWidth;
		obj.height = cupHeight;
		obj.anchorX = 0;
		obj.anchorY = 0;

		cup.init(obj.collectionId);
		cup.dragScrollView(scrollView);
		alignPieceNode(cup, obj);
		cup.signalOnCupClick.AddListener(onCupClick);
	}

	private void onCupClick(int collection_id) {
		signalCupClicked.Invoke(collection_id);
	}

	private void onLevelClick(int id) {
		// Level clicks are dropped while isEnabled is false; cup and bridge clicks do not check
		// it.
		if (isEnabled) {
			signalOnLevelClick.Invoke(id);
		}
	}
	
	private void onBridgeClick(int next_collection_id) {
		// A bridge with target id 0 has no collection to open, so its click raises the in-progress
		// signal instead.
		if (next_collection_id == 0) {
			signalOnCollectionInProgressClick.Invoke();
		} else {
			LevelManager.Instance.openCollectionById(next_collection_id, null);
		}
	}
	
	/// <summary>
	/// Turns a piece's anchor point into a bottom-left position, then scales size and position by
	/// the map scale. For x 200, anchorX 0.5, width 100 and scale 2, x becomes 150, the widget is
	/// placed at 300 and its width is 200.
	/// </summary>
	private void alignPieceNode(UIWidget widget, Collection.Piece obj) {
		float x = obj.x;
		float y = obj.y;
		widget.pivot = UIWidget.Pivot.BottomLeft;
		// Only positive anchors shift the position; zero or negative anchors leave x and y at the
		// piece coordinates.
		if (obj.anchorX > 0.0f) {
			x -= obj.anchorX * obj.width;
		}
		if (obj.anchorY > 0.0f) {
			y -= obj.anchorY * obj.height;
		}
		widget.width = Mathf.CeilToInt(obj.width * _parallax_scale);
		widget.height = Mathf.CeilToInt(obj.height * _parallax_scale);
		Transform tr = widget.transform;
		Vector3 pos = tr.localPosition;
		pos.x = x * _parallax_scale;
		pos.y = y * _parallax_scale;
		tr.localPosition = pos;
	}

	private void alignPieceNode(ParallaxNode node, Collection.Piece obj) {
		alignPieceNode(node.widget, obj);
	}

	public void showArrowNearLevel(int level_id) {
		// Unknown level ids are ignored; each call adds a new arrow, so repeated calls stack
		// arrows.
		if (_level_obj.ContainsKey(level_id) == false) {
			return;
		}
		Collection.Piece piece = _level_obj[level_id];
		GameObject go = NGUITools.AddChild(content.gameObject, prefabTutorialArrow);
		TutorialArrow arrow = go.GetComponent<TutorialArrow>();
		arrow.angle = -135f;

		Collection.Piece arrow_piece = new Collection.Piece();
		arrow_piece.width = 60;
		arrow_piece.height = 60;
		// Places a 60x60 arrow 20 units right of and 20 units above the target piece's position,
		// in collection units before scaling.
		arrow_piece.x = piece.x + 20;
		arrow_piece.y = piece.y + 20;

		alignPieceNode(arrow.GetComponent<UIWidget>(), arrow_piece);
	}
	#region initialization.
	private void initPiece(Collection.Piece piece) {
		if (piece.type == Collection.PieceType.Sprite) {
			spriteProcessor(piece);
		} else if (piece.type == Collection.PieceType.Level) {
			levelProcessor(piece);
		} else if (piece.type == Collection.PieceType.Bridge) {
			bridgeProcessor(piece);
		} else if (piece.type == Collection.PieceType.LevelBox) {
			levelBoxProcessor(piece);
		} else if (piece.type == Collection.PieceType.Cup) {
			cupProcessor(piece);
		} else {
			// Unsupported piece types are logged and skipped, so the rest of the map still builds.
			Debug.LogWarning("Not supported piece=" + piece.type);
		}
	}
	#endregion

	void Start() {
		// This needs init to have set nextLevel. If no level or bridge was opened, nextLevel is
		// null and the map is not centred.
		if (nextLevel != null)
			scrollView.centerOn(nextLevel.transform);
	}
}
