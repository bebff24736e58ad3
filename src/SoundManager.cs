using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays music and effects from sources on the EachSecond object.
/// </summary>
public static class SoundManager {
	private static AudioSource _music;
	private static AudioSource _effects;
	private static Dictionary<AudioClip, float> _last_played = new Dictionary<AudioClip, float>();

	private static AudioSource music {
		get {
			if (_music == null) {
				_music = EachSecond.Instance.gameObject.AddComponent<AudioSource>();
				_music.loop = true;
			}
			return _music;
		}
	}

	private static AudioSource effects {
		get {
			if (_effects == null) {
				_effects = EachSecond.Instance.gameObject.AddComponent<AudioSource>();
			}
			return _effects;
		}
	}

	/// <summary>
	/// The clip already playing goes on.
	/// </summary>
	public static void playBackgroundMusic(AudioClip clip) {
		if (music.clip == clip && music.isPlaying) {
			return;
		}
		music.clip = clip;
		music.Play();
	}

	public static void playEffect(AudioClip clip) {
		effects.PlayOneShot(clip);
		_last_played[clip] = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Skipped when the same clip started less than min_interval_ms ago.
	/// </summary>
	public static void playEffectOnce(AudioClip clip, int min_interval_ms) {
		float last;
		if (_last_played.TryGetValue(clip, out last) && (Time.realtimeSinceStartup - last) * 1000f < min_interval_ms) {
			return;
		}
		playEffect(clip);
	}
}
