/*
 * Maps a fruit to the audio clip it plays.
 */
using UnityEngine;

public delegate AudioClip FruitSound(Fruit fruit);
