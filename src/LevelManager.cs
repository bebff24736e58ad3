/*
 * Tracks collections and level progress for the current player. A lazily created singleton indexes
 * the generated collection list by id and keeps one active Collection, whose level and parallax
 * resources it loads and unloads through LoadingTask chains. It answers questions about level
 * state, stars, friend rankings and road progress from the player's level list, where the score
 * for level n sits at index n-1 and the next level is the list length plus one. openCollectionById
 * runs those tasks inside a loading scene before opening the level chooser.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

/// <summary>
/// One row of a level or collection ranking; is_me marks the current player.
/// </summary>
public class FriendScore
{
    public int score;
    public PlayerShort player;
    public bool is_me;
}

public class LevelManager {

    private static LevelManager instance = null;
	/// <summary>
	/// Built on first access; relogin() clears it so the next access builds a fresh instance with
	/// empty caches.
	/// </summary>
	public static LevelManager Instance	{
		get {
			if (instance == null)	{
				instance = new LevelManager();
			}
			return instance;
		}
	}
	
	/// <summary>
	/// The one collection whose JSON is loaded; null until makeCollectionActive first runs. The
	/// resource load and unload tasks below act on it when they run, so they need it set.
	/// </summary>
	private Collection Active_Collection;
    /// <summary>
    /// Both are filled by the constructor in GeneratedScore.Collections order; later code treats
    /// the last entry of CollectionIds as the final collection. A duplicate id would make
    /// Dictionary.Add throw.
    /// </summary>
    private Dictionary<int, CollectionShort> Collection_ShortInfo = new Dictionary<int, CollectionShort>();
    public List<CollectionShort> CollectionIds = new List<CollectionShort>();

    private LevelManager() {
        foreach (CollectionShort collection in GeneratedScore.Collections) {
            Collection_ShortInfo.Add(collection.id, collection);
            CollectionIds.Add(collection);
        }
    }

    /// <summary>
    /// An unknown id falls back to the last collection in the list, for example the id 0 that
    /// getLevelCollectionId returns for a level outside every range.
    /// </summary>
    private CollectionShort getShortCollectionById(int coll_id) {
        if (Collection_ShortInfo.ContainsKey(coll_id)) {
            return Collection_ShortInfo[coll_id];
        } else {
            return CollectionIds[CollectionIds.Count-1];
        }
    }

    #region Resources

    /// <summary>
    /// Static, so it is shared across instances and survives relogin; once set, later load calls go
    /// straight to the callback.
    /// </summary>
    private static ResourceHolder resourcesCommon = null;

    /// <summary>
    /// Queues the flag and task image of every collection into one holder and starts a single load
    /// task that reports progress through percents.
    /// </summary>
    private void _loadCommonResources(CallbackPercents percents, CallbackVoid callback) {
        if (resourcesCommon != null) { 
            callback();
            return; 
        }

        resourcesCommon = new ResourceHolder();

        foreach(CollectionShort collection in CollectionIds) {
            resourcesCommon.addFile(collectionFlagImageName(collection.id));
            resourcesCommon.addFile(collectionTaskImageName(collection.id));
        }

        LoadingTask loadTask = resourcesCommon.getLoadTask();
        loadTask.prepare();
        loadTask.start(percents, callback);
    }

    public LoadingTask loadCommonResources() {
        return new LoadingTaskSimple(_loadCommonResources);
    }

    /// <summary>
    /// Example: id 3 gives "res/Levels/flags/col-3.png". The same string is used as the key both
    /// when loading and when fetching the sprite.
    /// </summary>
    private string collectionFlagImageName(int col_id) {
        return "res/Levels/flags/col-" + col_id + ".png";
    }

    private string collectionTaskImageName(int col_id) {
        return "res/Levels/tasks/task-" + col_id + ".png";        
    }

    /// <summary>
    /// Needs loadCommonResources to have run, because resourcesCommon is null before that.
    /// </summary>
    public Sprite getCollectionFlag(int col_id) {
        return resourcesCommon.getTexture(collectionFlagImageName(col_id));
    }

    public Sprite getCollectionTaskImage(int col_id) {
        return resourcesCommon.getTexture(collectionTaskImageName(col_id));
    }

    #endregion

    public delegate void CallbackCollection(Collection collection);

    /// <summary>
    /// Loads the text asset "collections/json/col&lt;id&gt;", builds a Collection from the short
    /// info plus the parsed JSON, and unloads the text asset once parsing is done.
    /// </summary>
    private Collection getCollectionInfo(int coll_id) {
        CollectionShort information = getShortCollectionById(coll_id);
        TextAsset jsonFile = Resources.Load("collections/json/col" + coll_id) as TextAsset;

        var data = new JSONObject(jsonFile.text);

        var collectionInfo = new Collection(information);
        collectionInfo.fromJSON(data);

        Resources.UnloadAsset(jsonFile);           

        return collectionInfo;
    }

	private Collection loadCollection(int coll_id)	{
		return getCollectionInfo(coll_id);
	}

	/// <summary>
	/// The check and the load run when the task starts, not when it is created. An id that is
	/// already active finishes without reloading. Otherwise the new collection is loaded before the
	/// old one is unloaded, so an exception while loading leaves the previous collection active.
	/// </summary>
	private LoadingTask makeCollectionActive(int coll_id)	{
        return LoadingTaskSimple.create((CallbackVoid callback) => {
            // Collection already active
            if (Active_Collection != null && Active_Collection.id == coll_id)	{
                callback();
                return;
            }

            var collection = loadCollection(coll_id);

            if (Active_Collection != null)
                Active_Collection.unloadAll();

            Active_Collection = collection;
            
            callback();
        });
	}

	/// <summary>
	/// Both unload tasks read Active_Collection when they run, so inside a task list they act on
	/// whatever collection the earlier steps left active.
	/// </summary>
	public LoadingTask unloadLevelResources() {
        return LoadingTaskSimple.create((callback) => {
		    Active_Collection.unloadLevel();
            callback();
        });
	}

	public LoadingTask unloadParallaxResources() {
        return LoadingTaskSimple.create((callback) => {
		    Active_Collection.unloadParallax();
            callback();
        });
    }

    /// <summary>
    /// The parallax load task is fetched from the active collection at run time; placed after
    /// makeCollectionActive, it loads the new collection's parallax.
    /// </summary>
    public LoadingTask loadParallaxResources() {
        return new LoadingTaskSimple((percents, callback) => {
            LoadingTask loadTask = Active_Collection.parallaxResources.getLoadTask();
            loadTask.prepare();
            loadTask.start(percents, callback);
        });
    }

    public LoadingTask loadLevelResources() {
        return new LoadingTaskSimple((percents, callback) => {
            LoadingTask loadTask = Active_Collection.levelResources.getLoadTask();
            loadTask.prepare();
            loadTask.start(percents, callback);
        });
    }

	/// <summary>
	/// The numbers are the weights passed to addTask. Order matters: the unload and parallax steps
	/// act on the collection that the first step made active.
	/// </summary>
	private LoadingTask prepareCollectionResources(int collection_id) {
        var tasks = new LoadingTaskList();

        tasks.addTask(makeCollectionActive(collection_id), 10);
        tasks.addTask(unloadLevelResources(), 20);
        tasks.addTask(loadParallaxResources(), 70);

        return tasks;
    }

    #region Active_Collection
    public Collection activeCollection {
        get { return Active_Collection; }
    }

    /// <summary>
    /// Example: with 4 scored levels the next level is 5.
    /// </summary>
    public int playerNextLevel {
        get { return Api.Instance.currentPlayer.level.Count + 1; }
    }

    /// <summary>
    /// A next level beyond every collection's range (for example after the final level) yields 0,
    /// which is mapped to the last collection's id.
    /// </summary>
    public int getActiveCollectionId() {
        var level = playerNextLevel;
        int id = getLevelCollectionId(level);
        if (id == 0) // Max collection
            id = CollectionIds[CollectionIds.Count-1].id;
        return id;
    }

    /// <summary>
    /// Checks every collection and keeps the last match, so overlapping ranges resolve to the later
    /// collection. Example: with ranges 1-20 and 21-40, level 25 gives the second id, and level 45
    /// gives 0.
    /// </summary>
    public int getLevelCollectionId(int level_id) {
        int id = 0;
        foreach (CollectionShort col in CollectionIds) {
			if (col.firstLevel <= level_id && level_id <= col.lastLevel)	{
				id = col.id;
			}
        }
        
        return id;
    }

	/// <summary>
	/// The collection id is computed when the task starts, so progress made between creating and
	/// running the task is taken into account.
	/// </summary>
	public LoadingTask getActiveCollectionResourcesTask() {
        var task = new LoadingTaskSimple((percents, callback) => {
            int id = getActiveCollectionId();
            var t = getCollectionResourcesTask(id);
            t.prepare();
            t.start(percents, callback);
        });
		return task;
	}

    private LoadingTask getCollectionResourcesTask(int coll_id) {
        return prepareCollectionResources(coll_id);
	}

    #endregion

    #region HardLevels
    /// <summary>
    /// KeyValue key that holds the last point passed to canShowCheckIn.
    /// </summary>
    private const string CHECK_IN = "check_in";
    private List<int> _hard_levels = null;
    /// <summary>
    /// Copies GeneratedScore.HardLevels once, on first read.
    /// </summary>
    public List<int> hardLevels {
        get { 
            if (_hard_levels == null)
                _hard_levels = new List<int>(GeneratedScore.HardLevels);
            return _hard_levels;
        }
    }

    public bool isHardLevel(int level_id) {
        return hardLevels.Contains(level_id);
    }

    #endregion

    #region LevelScore

    /// <summary>
    /// Example with 4 scored levels: level 5 is Current, levels 1-4 are Completed, and level 6 and
    /// above are Closed.
    /// </summary>
    public LevelState getLevelState(int level_id) {
        var player = Api.Instance.currentPlayer;
        if (player.level.Count + 1 == level_id) {
            return LevelState.Current;
        }
        else if (player.level.Count >= level_id) {
            return LevelState.Completed;
        }
        return LevelState.Closed;
    }

    /// <summary>
    /// Scores is indexed by the level id itself, not id-1. Thresholds are tested from index 2 down.
    /// Example with thresholds 100/200/300: a score of 250 gives 2 stars, 50 gives 1 because any
    /// positive score counts, and 0 gives 0.
    /// </summary>
    public int getLevelStarsByIdAndScore(int id, int score) {
        var levelScore = GeneratedScore.Scores[id];

        if (score >= levelScore[2])
            return 3;
        if (score >= levelScore[1])
            return 2;
        if (score >= levelScore[0])
            return 1;
        if (score > 0) // was in finish
            return 1;
        return 0;
    }

    public int getLevelStars(int id) {
        var state = getLevelState(id);
        // A designer level (SolverApi's 999) has no thresholds and shows no stars.
        if (state == LevelState.Completed && id < GeneratedScore.Scores.Length) {
            return getLevelStarsByIdAndScore(id, getPlayerScore(Api.Instance.currentPlayer, id));
        }
        return 0;        
    }

    /// <summary>
    /// Level n reads index n-1; level 0 or below, or a level past the end of the list, returns 0.
    /// </summary>
    public int getPlayerScore(PlayerShort player, int level_id) {
        int index = level_id - 1;
        if (index < 0 || index >= player.level.Count)
            return 0;

        return player.level[index];
    }

    #endregion

    #region Levels
    /// <summary>
    /// Logs an error and returns null when no collection is active.
    /// </summary>
    public LevelInfo getLevelById(int level_id) {
        if (Active_Collection != null)
            return Active_Collection.getLevel(level_id);

        Debug.LogError("Active Collection Missing=" + level_id);

        return null;
    }

    /// <summary>
    /// A collection is open once the next level reaches its first level; for example, next level 21
    /// opens a collection that starts at 21. Unknown ids are checked against the fallback (last)
    /// collection.
    /// </summary>
    public bool isCollectionOpened(int collection_id) {
        int level = playerNextLevel;
        CollectionShort coll = getShortCollectionById(collection_id);

        return level >= coll.firstLevel;
    }

    /// Loading ///

    private LoadingTaskList freshCollectionLoading(int id) {
        // Switching collections: unloads the current parallax and level resources, then activates
        // and prepares the new collection. Short waits pad both ends of the progress bar.
        var loading = new LoadingTaskList();
        loading.addTask(new WaitLoadingTask(0.3f), 20);
        loading.addTask(unloadParallaxResources(), 5);
        loading.addTask(unloadLevelResources(), 5);
        loading.addTask(prepareCollectionResources(id), 50);
        loading.addTask(new WaitLoadingTask(0.3f), 20);
        return loading;
    }

    /// <summary>
    /// Same collection: it stays active and only the level resources are unloaded and the parallax
    /// reloaded.
    /// </summary>
    private LoadingTaskList activeCollectionLoading() {
        var loading = new LoadingTaskList();
        loading.addTask(new WaitLoadingTask(0.3f), 20);
        loading.addTask(unloadLevelResources(), 10);
        loading.addTask(loadParallaxResources(), 50);
        loading.addTask(new WaitLoadingTask(0.3f), 20);
        return loading;
    }

	/// <summary>
	/// Reads activeCollection.id directly, so a collection must already be active. A null args is
	/// replaced with defaults. When loading finishes, args receives the now-active collection
	/// before the chooser opens.
	/// </summary>
	public void openCollectionById(int id, ChooseLevelScene.Params args = null) {
        if (args == null)
            args = new ChooseLevelScene.Params();

        LoadingTaskList loading = null;

		if (activeCollection.id == id) {
            loading = activeCollectionLoading();
        } else {
            loading = freshCollectionLoading(id);
        }

        LoadingScene.openScene((scene) => {
            scene.runLoadingTask(loading, () => {
                args.collection = LevelManager.Instance.activeCollection;
                ChooseLevelScene.openScene(args);
            });
        });
    }

    #endregion
    
    // Statistics

    private delegate void CallbackLevel(int level_id);

    /// <summary>
    /// Calls fn for each level from firstLevel to lastLevel inclusive; an unknown id walks the
    /// fallback collection.
    /// </summary>
    private void collectionLevelForEach(int collection_id, CallbackLevel fn) {
        var collectionInfo = getShortCollectionById(collection_id);
        for (int level_id = collectionInfo.firstLevel; level_id <= collectionInfo.lastLevel; level_id++)	{
            fn(level_id);
        }
    }

    /// <summary>
    /// Collects each game friend and the current player who has a positive score on the level,
    /// sorted by score from highest to lowest. The order of equal scores is not fixed, since
    /// List.Sort is not stable.
    /// </summary>
    public List<FriendScore> getFriendsScoreListByLevelId(int level_id) {
        var scorefriends = new List<FriendScore>();
        CallbackAddFriend add_friend = (PlayerShort user, bool is_me) => {
            int score = getPlayerScore(user, level_id);
            if (score > 0) {
                var fs = new FriendScore();
                fs.player = user;
                fs.is_me = is_me;
                fs.score = score;
                scorefriends.Add(fs);
            }
        };
        
        foreach(var user in FriendsManager.Instance.gameFriends) {
            add_friend(user, false);
        }
        add_friend(Api.Instance.currentPlayer, true);
        
        scorefriends.Sort((a, b) => {
            return b.score - a.score;
        });

        return scorefriends;
    }
    
    private delegate void CallbackAddFriend(PlayerShort user, bool is_me);
    
    /// returns friend stats in collection
    public FriendScore getCollectionWinFriend(int collection_id) {
        // For each level in the collection, the top three players earn 3, 2 and 1 points, summed
        // per playerId. Example: first on two levels and second on one gives 3+3+2 = 8. The first
        // entry found with a strictly higher total wins, following dictionary order. With no
        // scores at all, the current player is returned with 0.
        var friends = new Dictionary<string, FriendScore>();
        
        collectionLevelForEach(collection_id, (int level_id) => {
            var scorefriends = getFriendsScoreListByLevelId(level_id);
            if (scorefriends.Count > 3) {
                scorefriends = scorefriends.GetRange(0, 3);
            }
            
            int score = 3;
            foreach(var f in scorefriends) {
                if (friends.ContainsKey(f.player.playerId)) {
                    friends[f.player.playerId].score += score;
                } else {
                    var fs = new FriendScore();
                    fs.is_me = f.is_me;
                    fs.player = f.player;
                    fs.score = score;
                    friends.Add(f.player.playerId, fs);
                }
                score -= 1;
            }
        });  
        
        FriendScore win = null;
        int maxScore = 0;
        foreach(var fs in friends.Values) {
            int score = fs.score;
            if (score > maxScore) {
                maxScore = score;
                win = fs;
            }
        }

        if (win==null) {
            var player = Api.Instance.currentPlayer;
            win = new FriendScore {
                is_me = true,
                player = player,
                score = 0
            };
        }
        return win;
    }
    
    /// <summary>
    /// Adds up getLevelStars over the collection's inclusive level range.
    /// </summary>
    public int getCollectionCurrStars(int coll_id)	{
        int curr_stars = 0;
        collectionLevelForEach(coll_id, (int level_id) => {
            curr_stars += getLevelStars(level_id);
        });
        return curr_stars;
    }
    
    /// <summary>
    /// Builds one RoadInfo per collection in list order. max_stars counts 3 per level, so levels
    /// 1-20 give 60.
    /// </summary>
    public List<RoadInfo> getRoadInfo() {
        var roads = new List<RoadInfo>();

        for (int i=0; i<CollectionIds.Count; i++) {
            int coll_id = CollectionIds[i].id;
            var collectionInfo = CollectionIds[i];
            int max_stars = 0;
            int curr_stars = 0;
            
            collectionLevelForEach(coll_id, (int level_id) => {
                max_stars += 3;
                curr_stars += getLevelStars(level_id);
            });
            
            var roadInfo = new RoadInfo();
            roadInfo.collection_id = coll_id;
            roadInfo.city = collectionInfo.country;
            roadInfo.cur_stars = curr_stars;
            roadInfo.max_stars = max_stars;
            roadInfo.first_level = collectionInfo.firstLevel;
            roadInfo.last_level = collectionInfo.lastLevel;
            
            roads.Add(roadInfo);
        }

        return roads;
    }
    
    /// <summary>
    /// The level count is the length of the Scores table.
    /// </summary>
    public int getGameLastLevelId() {
        return GeneratedScore.Scores.Length;
    }
    
    /// <summary>
    /// True once the next level reaches the last id; with 100 levels it becomes true when 99 levels
    /// have scores.
    /// </summary>
    public bool isAllLevelsPassed() {
        return getGameLastLevelId() <= playerNextLevel;
    }
    
    public bool isNoMoreLevel() {
        return isAllLevelsPassed();
    }
    
    /// <summary>
    /// The array is indexed by collection id, with slot 0 left null, so ids are expected to run
    /// from 1 to Collections.Length. Each friend is placed by their next level, clamped to the last
    /// level id, so friends past the end appear on the final collection.
    /// </summary>
    public List<PlayerShort>[] getFriendsOnCollection() {
        var friends = FriendsManager.Instance.gameFriends;
        int levelId_max = getGameLastLevelId();
        
        List<PlayerShort>[] friends_by_collection = new List<PlayerShort>[GeneratedScore.Collections.Length+1];
        for (int i=1; i<friends_by_collection.Length; i++)
            friends_by_collection[i] = new List<PlayerShort>();
        
        foreach (PlayerShort user in friends) {
            int level = user.level.Count + 1;
            if (level >= levelId_max)
                level = levelId_max;
            foreach(CollectionShort col in GeneratedScore.Collections) {
                if (level >= col.firstLevel && level <= col.lastLevel) {
                    friends_by_collection[col.id].Add(user);
                }
            }
        }
        return friends_by_collection;
    }
    
    /// <summary>
    /// Per-instance map from level id to a saved score; relogin discards it with the instance.
    /// </summary>
    private Dictionary<int, int> LastHighScore = new Dictionary<int, int>();

    public bool hasLastHighScore(int level_id) {
        return LastHighScore.ContainsKey(level_id);
    }
    
    /// <summary>
    /// Stores the player's current score for the level. A zero score leaves any older entry in
    /// place.
    /// </summary>
    public void commitLastHighScore(int level_id) {
        int score = getPlayerScore(Api.Instance.currentPlayer, level_id);
        if (score > 0) {
            LastHighScore[level_id] = score;
        }
    }
    
    public int getLastHighScore(int level_id) {
        if (hasLastHighScore(level_id)) {
            return LastHighScore[level_id];
        }
        return 0;
    }

    /// <summary>
    /// Always stores new_point, then returns true only when it is exactly one more than the
    /// previous value (default 1 when unset). Example: stored 4 and new 5 gives true; stored 4 and
    /// new 7 gives false. A negative stored value gives false.
    /// </summary>
    public bool canShowCheckIn(int new_point) {
        int prev_point = KeyValue.readInt(CHECK_IN, 1);
        KeyValue.writeInt(CHECK_IN, new_point);
    
        if (prev_point < 0)
            return false;

        if (new_point - prev_point != 1)
            return false;

        return true;
    }

    /// <summary>
    /// Returns 0 for an unknown id, unlike getShortCollectionById, which falls back to the last
    /// collection.
    /// </summary>
    public int getCollectionLastLevel(int collection_id) {
        foreach (var col in CollectionIds) {
            if (col.id == collection_id) {
                return col.lastLevel;
            }
        }
        return 0;
    }

    /// <summary>
    /// Only a higher score is stored. The list is padded with zeros up to the level's index, so
    /// with 3 scores, setting level 5 yields [a, b, c, 0, score]. The score is then sent to
    /// ApiLevel, the new next level is logged, and the player is saved. callback runs only from
    /// ApiLevel's completion, and never when the score is not higher.
    /// </summary>
    public void setLevelScore(int level_id, int score, CallbackVoid callback = null) {
        var player = Api.Instance.currentPlayer;
        var playerSore = getPlayerScore(player, level_id);

        if (score > playerSore) {
            int index = level_id - 1;
            while (index >= player.level.Count) {
                player.level.Add(0);
            }

            player.level[index] = score;
            ApiLevel.Instance.setLevelScore(level_id, score, () => {
                if (callback != null) callback();
            });
            Statistics2.logLevelUp(player.level.Count+1);
            Api.Instance.saveCurrentPlayer();
        }
    }
    #region Request

    public void openActiveCollection(ChooseLevelScene.Params args) {
        openCollectionById(getActiveCollectionId(), args);
    }

    /// <summary>
    /// Adds one without checking against the last level of the game.
    /// </summary>
    public int getNextLevelId(LevelInfo level) {
        return level.levelId + 1;
    }

    /// <summary>
    /// Returns players whose next level equals id. The current player and native players come
    /// first, then the rest, each group keeping its original order.
    /// </summary>
    public List<PlayerShort> getFriendsOnLevel(int id) {
        var me = Api.Instance.currentPlayer;
        var ret = new List<PlayerShort>();
        var std_ret = new List<PlayerShort>();

        var users = new List<PlayerShort>{me};
        users.AddRange(FriendsManager.Instance.gameFriends);

        foreach(PlayerShort f in users) {
            if (f.level.Count + 1 == id) {
				if (f.isMe || f.isNative)
                    ret.Add(f);
                else
                    std_ret.Add(f);
            }
        }

        ret.AddRange(std_ret);

        return ret;
    }
    #endregion

    #region Utils
    /// <summary>
    /// A clone of the current culture's number format with a space as the group separator, built
    /// once and cached statically.
    /// </summary>
    private static NumberFormatInfo _scoreFormatter = null;
    private static NumberFormatInfo scoreFormatter {
        get {
            if (_scoreFormatter == null) {
                _scoreFormatter = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
                _scoreFormatter.NumberGroupSeparator = " ";
            }
            return _scoreFormatter;
        }
    }

    /// <summary>
    /// "N0" gives grouped digits with no decimals; for example, 1234567 becomes "1 234 567".
    /// </summary>
    public static string formatScore(int n) {
        return n.ToString("N0", scoreFormatter);
    }

    /// <summary>
    /// Only drops the singleton; the static common resources stay loaded.
    /// </summary>
    public static void relogin() {
        instance = null;
    }
    #endregion

}
