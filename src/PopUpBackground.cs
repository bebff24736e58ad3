/*
 * Gives a pop-up frame a title setter, a close signal and optional open and close sounds. show and
 * hide only play the sounds, and a missing clip or title label is simply skipped.
 */
using UnityEngine;

public class PopUpBackground : MonoBehaviour {
	public UILabel popUpTitle;

	public AudioClip soundOnOpen;
	public AudioClip soundOnClose;

	public SignalVoid signalOnClose = new SignalVoid();

	public string title {
		set {
			if (popUpTitle != null) {
				popUpTitle.text = value;
			}
		}
	}

	public void onCloseClick() {
		signalOnClose.Invoke();
	}

	public void show() {
		if (soundOnOpen != null) {
			SoundManager.playEffect(soundOnOpen);
		}
	}

	public void hide() {
		if (soundOnClose != null) {
			SoundManager.playEffect(soundOnClose);
		}
	}
}
