using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws the board and plays each calculation's state changes in time: every change goes to the
/// extensions listening to its zone and tag once its delay has passed, and when the last one has
/// ended, signalAnimationFinished fires, then the end callback.
/// </summary>
public class BasicAnimation : AnimationInterface {
	const int FruitDepth = 10;
	const int HintDepth = 700;
	/// <summary>
	/// A fruit's sprite is this part of its cell.
	/// </summary>
	const float FruitToCell = 0.9f;

	public UIWidget tableWrap;
	public UIPanel fruitPanel;
	public UIPanel scorePanel;
	public UIPanel scoreZone;
	public UILabel movesLabel;
	public AimPanelProtocol aimPanel;
	/// <summary>
	/// Carries the assets of the extensions: CoreShuffleMatch3Prefab and the features' prefabs.
	/// </summary>
	public GameObject extensionPrefabs;

	public SignalVoid signalAnimationStarted = new SignalVoid();

	[NonSerialized] public int debug_info_levelId;
	[NonSerialized] public float cell_size;
	[NonSerialized] public int fruit_width;
	[NonSerialized] public float fruits_scale = 1f;

	Algorithm _algorithm;
	ShuffleMatch3Core core;
	UTweenManager tween;
	StateRouter router;
	List<AnimationExtension> extensions = new List<AnimationExtension>();
	List<FruitSpriteCreator> fruitCreators = new List<FruitSpriteCreator>();
	Dictionary<int, TableSprite> sprites = new Dictionary<int, TableSprite>();
	HashSet<int> released = new HashSet<int>();
	bool tableDrawn;

	CallbackVoid endCallback;
	bool playing;
	float time;
	int endTime;
	List<KeyValuePair<int, StateChange>> pending = new List<KeyValuePair<int, StateChange>>();

	GameMove hint;
	TableSprite hintArrow;

	/// <summary>
	/// The game to play; it brings the extensions of its features.
	/// </summary>
	public Algorithm algorithm {
		get { return _algorithm; }
		set {
			_algorithm = value;
			core = value.getExtension<ShuffleMatch3Core>(ShuffleMatch3Core.ID);
			tween = gameObject.AddMissingComponent<UTweenManager>();
			router = new StateRouter();
			extensions.Add(new SwipeTask());
			extensions.Add(new FallDownAnimation());
			extensions.Add(new ScoreAnimation());
			extensions.Add(new ShuffleAnimation());
			extensions.Add(new AimsAnimation());
			extensions.Add(new DefaultFruitAnimation());
			extensions.AddRange(value.animationExtensions);
			foreach (AnimationExtension extension in extensions) {
				extension.parent = this;
				extension.tween = tween;
				extension.init();
				extension.registerStateListeners(router);
				List<FruitSpriteCreator> creators = extension.getFruitCreators();
				if (creators != null) {
					fruitCreators.AddRange(creators);
				}
			}
		}
	}

	public GameStatus game_status {
		get { return core.game_status; }
	}

	/// <summary>
	/// The board takes the largest square cells that fit the size.
	/// </summary>
	public void setContentSize(Size size) {
		Table table = _algorithm.table;
		cell_size = Math.Min(size.width / table.width, size.height / table.height);
		fruit_width = Mathf.RoundToInt(cell_size * FruitToCell);
	}

	public override void setAnimationEndCallback(CallbackVoid callback) {
		endCallback = callback;
	}

	/// <summary>
	/// Plays what the task planner holds now; the first call draws the board first. A call while
	/// playing adds its changes from the current time on.
	/// </summary>
	public override void startAnimation() {
		if (!tableDrawn) {
			tableDrawn = true;
			drawTable();
		}
		bool started = !playing;
		if (started) {
			playing = true;
			time = 0;
			endTime = 0;
		}
		int start = (int)time;
		foreach (StateChange change in _algorithm.taskPlanner.tasks) {
			int at = start + change.delay;
			int i = pending.Count;
			while (i > 0 && pending[i - 1].Key > at) {
				i--;
			}
			pending.Insert(i, new KeyValuePair<int, StateChange>(at, change));
		}
		endTime = Math.Max(endTime, start + _algorithm.taskPlanner.getLastTaskEndTime());
		if (started) {
			signalAnimationStarted.Invoke();
		}
	}

	void Update() {
		if (!playing) {
			return;
		}
		time += Time.deltaTime * 1000f;
		while (pending.Count > 0 && pending[0].Key <= time) {
			StateChange change = pending[0].Value;
			pending.RemoveAt(0);
			router.route(change);
		}
		if (pending.Count == 0 && time >= endTime) {
			playing = false;
			signalAnimationFinished.Invoke();
			if (endCallback != null) {
				endCallback();
			}
		}
	}

	void drawTable() {
		_algorithm.table.forEach(delegate (Cell cell, Point p) {
			if (cell.fruit != null && getTableSprite(cell.fruit.ID) == null) {
				createFruit(cell.fruit, p, DrawZone.Default);
			}
		});
	}

	/// <summary>
	/// The local position of a board point (cell units, fractions allowed) in the fruit panel and
	/// the score zone; the board's centre is at (0, 0).
	/// </summary>
	public Vector2 pointToPoint(Vector2 p) {
		Vector2 center = getTableCenterPoint();
		return new Vector2((p.x - center.x) * cell_size, (p.y - center.y) * cell_size);
	}

	public Vector2 getTableCenterPoint() {
		Table table = _algorithm.table;
		return new Vector2((table.width - 1) * 0.5f, (table.height - 1) * 0.5f);
	}

	/// <summary>
	/// Fruits always fall toward y = 0 here, so an offset along the fall stays as it is.
	/// </summary>
	public Vector2 direction_rotateAnchorPoint(Vector2 p) {
		return p;
	}

	public Vector2 tablePointToRealWorldSpace(Point p) {
		return fruitPanel.transform.TransformPoint(pointToPoint(p));
	}

	/// <summary>
	/// The cell under a world position, or null off the board.
	/// </summary>
	public PointPtr realWorldSpaceToTablePoint(Vector3 world) {
		Vector3 local = fruitPanel.transform.InverseTransformPoint(world);
		Vector2 center = getTableCenterPoint();
		int x = Mathf.RoundToInt(local.x / cell_size + center.x);
		int y = Mathf.RoundToInt(local.y / cell_size + center.y);
		if (_algorithm.table.getCell2(x, y) == null) {
			return null;
		}
		return new PointPtr(x, y);
	}

	public T getExtensionPrefab<T>(string name) where T : Component {
		return extensionPrefabs.GetComponent<T>();
	}

	GameObject getZone(DrawZone zone) {
		return zone == DrawZone.ScoreZone ? scoreZone.gameObject : fruitPanel.gameObject;
	}

	public TableSprite createSpriteOptimised(Sprite texture, DrawZone zone, int depth) {
		GameObject obj = new GameObject(texture != null ? texture.name : "sprite");
		obj.transform.parent = getZone(zone).transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = new Vector3(1, 1, 1);
		TableSprite ts = new TableSprite();
		ts.sprite = obj.AddComponent<UI2DSprite>();
		ts.sprite.sprite2D = texture;
		ts.sprite.depth = depth;
		ts.node = obj.AddComponent<UTweenable>();
		return ts;
	}

	/// <summary>
	/// A plain fruit sprite at p, not on the board's list of sprites.
	/// </summary>
	public TableSprite createFruitSprite(Fruit fruit, Point p, DrawZone zone) {
		TableSprite ts = createSpriteOptimised(null, zone, FruitDepth);
		ts.sprite.name = "fruit " + fruit.ID;
		ts.sprite.width = fruit_width;
		ts.sprite.height = fruit_width;
		ts.node.setPosition(pointToPoint(p));
		ts.node.setScale(new Vector2(fruits_scale, fruits_scale));
		return ts;
	}

	/// <summary>
	/// The fruit's sprite at p from the first feature that draws it, else a plain one. It replaces
	/// the fruit's earlier sprite unless that one was released.
	/// </summary>
	public TableSprite createFruit(Fruit fruit, Point p, DrawZone zone) {
		TableSprite ts = null;
		foreach (FruitSpriteCreator creator in fruitCreators) {
			ts = creator(fruit, p, zone);
			if (ts != null) {
				break;
			}
		}
		if (ts == null) {
			ts = createFruitSprite(fruit, p, zone);
		}
		TableSprite old = getTableSprite(fruit.ID);
		if (old != null && !released.Contains(fruit.ID)) {
			Destroy(old.node.gameObject);
		}
		released.Remove(fruit.ID);
		sprites[fruit.ID] = ts;
		return ts;
	}

	/// <summary>
	/// The sprite of a fruit id while its object lives, or null.
	/// </summary>
	public TableSprite getTableSprite(int textureId) {
		TableSprite ts;
		if (sprites.TryGetValue(textureId, out ts) && ts.node != null) {
			return ts;
		}
		return null;
	}

	/// <summary>
	/// The sprite leaves the board: it can still be found and animated, and a new sprite for the
	/// same id no longer removes it.
	/// </summary>
	public void releaseTableSprite(int textureId) {
		released.Add(textureId);
	}

	public ScoreColor getFruitColor(Fruit fruit) {
		ScoreColor color = new ScoreColor();
		color.text = Color.white;
		color.shadow = new Color(0, 0, 0, 1);
		if (fruit == null) {
			return color;
		}
		if (fruit.color == StandartFruitColor.Green) {
			color.shadow = new Color(0.1f, 0.5f, 0.1f, 1);
		} else if (fruit.color == StandartFruitColor.Yellow) {
			color.shadow = new Color(0.7f, 0.55f, 0, 1);
		} else if (fruit.color == StandartFruitColor.Violet) {
			color.shadow = new Color(0.4f, 0.1f, 0.6f, 1);
		} else if (fruit.color == StandartFruitColor.Orange) {
			color.shadow = new Color(0.8f, 0.4f, 0, 1);
		} else if (fruit.color == StandartFruitColor.Red) {
			color.shadow = new Color(0.7f, 0.1f, 0.1f, 1);
		} else if (fruit.color == StandartFruitColor.Blue) {
			color.shadow = new Color(0.1f, 0.3f, 0.8f, 1);
		} else if (fruit.color == StandartFruitColor.Pink) {
			color.shadow = new Color(0.8f, 0.3f, 0.6f, 1);
		}
		return color;
	}

	/// <summary>
	/// The move showHint points at; null also removes the arrow.
	/// </summary>
	public void setHintInfo(GameMove move) {
		hint = move;
		if (move == null) {
			removeHintArrow();
		}
	}

	/// <summary>
	/// An arrow between the hint's two cells, or none.
	/// </summary>
	public void showHint(bool show) {
		removeHintArrow();
		if (show && hint != null) {
			hintArrow = createSpriteOptimised(null, DrawZone.FruitZone, HintDepth);
			hintArrow.sprite.name = "hint";
			hintArrow.node.setPosition((pointToPoint(hint.swipe) + pointToPoint(hint.to)) * 0.5f);
			hintArrow.node.setRotation(hint.swipe.y == hint.to.y ? 0 : 90);
		}
	}

	public void removeHintArrow() {
		if (hintArrow != null) {
			Destroy(hintArrow.node.gameObject);
			hintArrow = null;
		}
	}
}
