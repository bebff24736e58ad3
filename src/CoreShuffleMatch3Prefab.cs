/*
 * Inspector asset holder for the sounds, the score label prefab and the shuffle title that the
 * animation extensions load.
 */
using UnityEngine;

public class CoreShuffleMatch3Prefab : MonoBehaviour {
    [Header("FallDown")]
    public AudioClip Sound_FallHit;

    [Header("Swipe")]
    public AudioClip Sound_SwipeIn;
    public AudioClip Sound_SwipeOut;

    [Header("Score")]
    public GameObject Prefab_Score;

    [Header("Shuffle")]
    public Sprite ShuffleTitle;
    public AudioClip Sound_Shuffle;
}
