/// <summary>
/// Data for one road collection: its id, place names, star progress and level range, as shown by
/// one RoadOneCollection row.
/// </summary>
public class RoadInfo {
	public int collection_id;
	public string city;
	public string country;
	public int cur_stars;
	public int max_stars;
	public int first_level;
	public int last_level;
}
