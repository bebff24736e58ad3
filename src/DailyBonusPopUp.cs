/*
 * Shows a row of daily reward slots, marks each slot as past, today or future relative to the
 * given day, and reports when the player claims. createPopUp calls init with today's index, and
 * init builds the fixed reward table and passes each slot its status and reward. The get button
 * raises signalGetRewardClick and hides the pop-up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyBonusPopUp : PopUp
{
    [NonSerialized]
    [Header("DailyBonusPopUp config")]
    public SignalVoid signalGetRewardClick = new SignalVoid();

    public List<OneDay> days = new List<OneDay>();
    public CandyButton getButton;
    private int today_day;
    private List<OneDayInfo> all_days_info = new List<OneDayInfo>();

    /// <summary>
    /// Compares a zero-based slot index with today_day. For example, with today_day = 2, slots 0
    /// and 1 are Open, slot 2 is Current, and slots 3 and 4 are Closed.
    /// </summary>
    OneDay.DayStatus getDayStatus(int day_index)
    {
        if (today_day == day_index)
        {
            return OneDay.DayStatus.Current;
        }
        else if (day_index < today_day)
        {
            return OneDay.DayStatus.Open;
        }
        else return OneDay.DayStatus.Closed;
    }

    /// <summary>
    /// Appends five entries in slot order, and init reads them by the same index as the days list,
    /// so days may hold at most five slots.
    /// </summary>
    private void initAllDaysInfo()
    {
        OneDayInfo day1Info = new OneDayInfo(1, Booster.Start_BombStripe, 1); 
        OneDayInfo day2Info = new OneDayInfo(2, Booster.Start_Super, 1);
        OneDayInfo day3Info = new OneDayInfo(3, Booster.Start_Moves5, 2);

        OneDayInfo day4Info = new OneDayInfo(4, Booster.Bomb, 2);
        OneDayInfo day5Info = new OneDayInfo(5, Booster.Stripes, 3);

        all_days_info.Add(day1Info);
        all_days_info.Add(day2Info);
        all_days_info.Add(day3Info);
        all_days_info.Add(day4Info);
        all_days_info.Add(day5Info);
    }

    void init(int today_day)
    {
        this.today_day = today_day;
        title = Translation._("Daily Bonus");
        // The listener is added in init rather than Start, so it exists as soon as the caller's
        // callback receives the pop-up.
        getButton.signalOnClick.AddListener(onGetButtonClick);
        initAllDaysInfo();
        for (int i = 0; i < days.Count; i++)
        {
            days[i].createDay(getDayStatus(i), all_days_info[i]);
        }
    }

    void onGetButtonClick()
    {
        signalGetRewardClick.Invoke();
        hide();
    }


    public static void createPopUp(GameScene parent, int today_day, PopUp.Callback<DailyBonusPopUp> callback)
    {
        openPopUp<DailyBonusPopUp>(parent, "DailyBonusPopUp", (popup) =>
        {
            popup.init(today_day);
            callback(popup);
        });
    }

    /// <summary>
    /// Plain reward record for one slot; day_id is one-based, while slot positions in the lists are
    /// zero-based.
    /// </summary>
    public class OneDayInfo
    {
        public int booster_quantity;
        public Booster booster;
        public int day_id;

        public OneDayInfo(int day_id, Booster booster, int booster_quantity)
        {
            this.booster_quantity = booster_quantity;
            this.booster = booster;
            this.day_id = day_id;
        }
    }

}
