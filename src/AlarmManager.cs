/*
 * Computes three delays in minutes from now and hands them to AndroidController.SetAlarm: time
 * until energy is full, time until the next 08:00, and time until 42 hours after the stored
 * EnterTick. The last one is counted only if no sale was bought. A delay that has already passed
 * stays 0.
 */
using UnityEngine;

public class AlarmManager : MonoBehaviour
{
    void OnApplicationFocus(bool focusStatus)
    {
    }

    public static void SetAlarm()
    {
        double energyTime = 0;
        if (System.DateTime.Now < EnergyManager.GetFullTime())
        {
            energyTime = (EnergyManager.GetFullTime() - System.DateTime.Now).TotalMinutes;
        }


        double luckyTime = 0;
        if (System.DateTime.Now.Hour < 8)
        {
            System.DateTime dt = System.DateTime.Today.AddHours(8);
            luckyTime = (dt - System.DateTime.Now).TotalMinutes;
        }
        else
        {
            System.DateTime dt = System.DateTime.Today.AddHours(32);
            luckyTime = (dt - System.DateTime.Now).TotalMinutes;
        }

        double noShowTime = 0;
        if (!PlayerData.HasBuySale)
        {
            System.DateTime enterTick = System.DateTime.Parse(PlayerPrefs.GetString("EnterTick")).AddHours(42);
            if (enterTick > System.DateTime.Now)
            {
                noShowTime = (enterTick - System.DateTime.Now).TotalMinutes;
            }
        }


        // Adding 0.1 before truncating lifts values just under a whole minute, e.g. 14.95 becomes
        // 15 rather than 14.
        AndroidController.SetAlarm((int)(energyTime + 0.1), (int)(luckyTime + 0.1), (int)(noShowTime + 0.1));
    }

    void OnApplicationQuit()
    {
    }
}
