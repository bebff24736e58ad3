/// <summary>
/// Stars per collection 60
/// </summary>
public class LevelBoxManager
{
	private static LevelBoxManager instance;

	public LevelBoxManager()
	{
	}

	//---------------------
	// public api

	public int getBoxId( int col_id, int box_stars ){
		// Collections start at 1 and take three ids each, so collection 2 with box_stars 1 gives
		// (2-1)*3+1 = 4.
		return (col_id - 1) * 3 + box_stars;
	}
	
	//check server response for state of the box
	//box is closed by default and can be open only if player owns it
	public LevelBoxMode getBoxState( int col_id, int box_stars ){
		Player player = Api.Instance.currentPlayer;

		int box_id = getBoxId( col_id, box_stars );
		// An id outside player.box counts as closed instead of throwing; any nonzero entry means
		// owned.
		if( box_id >= 0 && box_id < player.box.Count && player.box[box_id] != 0 ){
			return LevelBoxMode.Open;
		}else{
			return LevelBoxMode.Close;
		}
	}

	public int getStarQuantityByMode( LevelBoxStars stars_mode ){
		switch( stars_mode ){
			case LevelBoxStars.Star_20:
				return 20;
			case LevelBoxStars.Star_30:
				return 30;
			// Any mode besides Star_20 and Star_30 needs 60.
			default:
				return 60;
		}
	}

	public bool isEnoughStarsByMode( int collection_id, LevelBoxStars stars_mode ){
		int stars_for_collection = LevelManager.Instance.getCollectionCurrStars( collection_id );
		int stars_for_mode = getStarQuantityByMode( stars_mode );
		
		if( stars_for_collection >= stars_for_mode ){
			return true;
		}else{
			return false;
		}
	}

	//api function call
	public void openBox( int collection_id, LevelBoxStars stars_mode, CallbackBonusGift callback ){
		// The id uses the enum's integer value, not its star count.
		int box_id = getBoxId( collection_id, (int)stars_mode );
		ApiBonus.openLevelBox( box_id, callback );
	}

	//---------------------
	// logins
	public static void relogin()
	{
		// The next Instance read builds a fresh manager.
		instance = null;
	}

	//------------------
	// singleton managment
	public static LevelBoxManager Instance
    {
		get
		{
			if (instance == null){
				instance = new LevelBoxManager();
			}
			return instance;
		}
    }
}
