/*
 * Runs an in-game clock from one counter of game seconds, which advances by deltaTime times
 * timeScale each update. Hour, Minute and DayProgress are derived from the counter, and the
 * display shows it as H:MM. Awake indexes the Schedule entries by minute of the day, and each time
 * the clock's minute changes, the matching entry's UnityEvent is invoked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[Serializable]
public class Schedule
{
  public  string name;

  public int hour;
  public int minute;

    public UnityEvent callMethod = new UnityEvent();
}

public class TimeManager : UpdateFromEx
{
    [SerializeField]
    private string currentTimeText;

    [SerializeField, Header("1分で60ずつ増える")]
    private float counter;

    [SerializeField]
    private int initialHour = 8;

    [TooltipAttribute("timeScale = 60の場合 １分＝１秒")]
    [SerializeField]
    public float timeScale = 60f;

    public Text timeDisplay;

    /// <summary>
    /// 時間によって呼ばれる関数を登録できるようにする
    /// </summary>
    [SerializeField]
    public List<Schedule> scheduler;

    private Dictionary<int, Schedule> scheduleDict = new Dictionary<int, Schedule>();

    public static TimeManager Instance
    {
        get { return instance; }
    }

    static TimeManager instance;

    int scheduleCounter;

    private void Awake()
    {
        if(instance != null && instance != this)
        {
            print("Timeかぶったからデストロイ");
            Destroy(gameObject);
            return;
        }

        instance = this;

        foreach(Schedule s in scheduler)
        {
            // The key is the minute of the day, so 13:30 gives 810; two entries at the same time
            // make Add throw.
            scheduleDict.Add(s.hour * 60 + s.minute, s);
        }

        counter = initialHour * 3600f;
    }


    [SerializeField]
    public static int Hour
    {
        get
        {
            // For example, counter 30600 gives 30600 / 3600 = 8 for Hour and 30600 / 60 % 60 = 30
            // for Minute.
            return (int)instance.counter / 3600 % 24;
        }

        set
        {
            // Keeps the current minute but drops the seconds and any elapsed days.
            instance.counter = value * 3600 + Minute * 60;
        }
    }

    public static int Minute
    {
        get
        {
            return (int)instance.counter / 60 % 60;
        }

        set
        {
            instance.counter = Hour * 3600 + value * 60;
        }
    }

    public static float DayProgress
    {
        get
        {
            // A percentage of the current day, so it starts again from 0 after midnight.
            return instance.counter % 86400f / 86400f * 100f;
        }
    }

    public override void UpdateMe()
    {
        counter += Time.deltaTime * timeScale;

        if (timeDisplay)
        {
            currentTimeText = string.Format("{0:d}:{1:d2}", Hour, Minute);

            timeDisplay.text = currentTimeText;
        }

        //scheduleCounterと分が違えば処理開始
        //分でログに記録する方針
        if (scheduleCounter != (int)instance.counter / 60 % 1440)
        {
            // Only the minute reached in this frame is looked up. On the first update,
            // scheduleCounter is 0, so an entry at the initial 8:00 (480) fires at once.
            scheduleCounter = (int)instance.counter / 60 % 1440;

            if (scheduleDict.ContainsKey(scheduleCounter))
            {
                scheduleDict[scheduleCounter].callMethod.Invoke();
                print("スケジュール：" + scheduleDict[scheduleCounter].name);
            }

        }
    }

    public static void ChangeTime(int hour, int minute)
    {
        if (instance)
        {
            // Sets the time absolutely, dropping seconds and days; it does nothing before an
            // instance exists.
            instance.counter = hour * 3600 + minute * 60;
        }
    }
}
