/*
 * Draws one day cell of the daily bonus pop-up. The DayStatus chooses the background sprite and
 * whether the check mark shows, and the day info fills the day number and quantity labels.
 */
using UnityEngine;

public class OneDay : MonoBehaviour {
	public enum DayStatus {
		Open,
		Current,
		Closed
	}

	public CandyLabel quantity;
	public CandyLabel dayNumer;
	public Transform checkBox;
	public UI2DSprite backSprite;
	public Sprite currentDaySprite;
	public Sprite pastDaySprite;
	public Sprite futureDaySprite;
	public UI2DSprite dayIcon;

	[System.NonSerialized]
	public SignalBoosterPuchase signalBoosterClick = new SignalBoosterPuchase();

	/// <summary>
	/// Open is drawn as a past day with a check mark, Current as the current day, and Closed, the
	/// default, as a future day.
	/// </summary>
	private DayStatus day_status = DayStatus.Closed;

	public void createDay(DayStatus day_status, DailyBonusPopUp.OneDayInfo day_info) {
		this.day_status = day_status;

		if (this.day_status == DayStatus.Open) {
			backSprite.sprite2D = pastDaySprite;
			checkBox.gameObject.SetActive(true);
		} else if (this.day_status == DayStatus.Current) {
			backSprite.sprite2D = currentDaySprite;
			checkBox.gameObject.SetActive(false);
		} else {
			backSprite.sprite2D = futureDaySprite;
			checkBox.gameObject.SetActive(false);
		}

		dayNumer.text = Translation._("Day") + " " + day_info.day_id;
		// Prefixes the count with x, so a quantity of 3 reads "x3".
		quantity.text = 'x' + day_info.booster_quantity.ToString();
	}
}
