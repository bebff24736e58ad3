/// <summary>
/// Handler called with the collection id, the star mode and the clicked box.
/// </summary>
public delegate void CallbackBoxClick(int collection_id, int box_stars_mode, ParallaxBox box);
