/*
 * Keeps energy from 0 to 5 in EncryptedPlayerPrefs, together with EnergyFullTime, the moment it
 * will be full again. Spending energy pushes that moment 15 minutes later, and reading energy
 * works it out again from the time remaining.
 */
using UnityEngine;

public class EnergyManager : MonoBehaviour
{

    const string ENERGY = "energy";
    public const int maxEnergy = 5;
    public const int EnergyRefreshMinute = 15;

    public static int GetEnergy()
    {
        int energy = EncryptedPlayerPrefs.GetInt(ENERGY, maxEnergy);
        if (energy < maxEnergy)
        {
            System.DateTime fullTime = GetFullTime();
            System.DateTime now = System.DateTime.Now;
            System.TimeSpan timeToFull = fullTime - now;

            // Once the full time has passed, energy refills and the timestamp resets to now.
            if (timeToFull.TotalSeconds <= 0.0)
            {
                energy = maxEnergy;
                FullEnergy();
            }
            else
            {
                // Missing units are rounded up. Example: 20 minutes left gives 34.99 / 15, so 2
                // missing and 3 energy; exactly 15 minutes left gives 1 missing and 4 energy.
                int missing = (int)((timeToFull.TotalMinutes + EnergyRefreshMinute - 0.01f) / EnergyRefreshMinute);
                energy = maxEnergy - missing;
                energy = Mathf.Clamp(energy, 0, maxEnergy);
                EncryptedPlayerPrefs.SetInt(ENERGY, energy);
            }
        }
        return energy;
    }

    public static void FullEnergy()
    {
        EncryptedPlayerPrefs.SetInt(ENERGY, maxEnergy);
        EncryptedPlayerPrefs.SetString("EnergyFullTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
    }

    public static void SetEnergy(int v)
    {
        if(v < 0 || v > maxEnergy)
        {
            Debug.LogError(string.Format("energy number is invaild! v={0} ",v));
            v = Mathf.Clamp(v, 0, maxEnergy);
        }
        EncryptedPlayerPrefs.SetInt(ENERGY, v);
    }

    public static System.DateTime GetFullTime()
    {
        // A missing timestamp is set to now, so a first read counts as full.
        if (EncryptedPlayerPrefs.GetString("EnergyFullTime", string.Empty).Equals(string.Empty))
        {
            EncryptedPlayerPrefs.SetString("EnergyFullTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }
        // The stored text is kept to the second in the format written above.
        return System.DateTime.Parse(EncryptedPlayerPrefs.GetString("EnergyFullTime", string.Empty));
    }

    /// <summary>
    /// With energy not full the existing full time is pushed back by d minutes; with energy full
    /// the count starts from now and energy drops to 4.
    /// </summary>
    public static void ChangeFullTime(float d)
    {
        System.DateTime newTime;
        int energy = EncryptedPlayerPrefs.GetInt(ENERGY, maxEnergy);
        if (energy != maxEnergy)
        {
            newTime = GetFullTime();
        }
        else
        {
            //从满变不满 重置时间
            //这里只有开始体力消耗是有效的 体力回复通过轮询不通过时间差算
            newTime = System.DateTime.Now;
            SetEnergy(maxEnergy - 1);
        }
        newTime = newTime.AddMinutes(d);
        EncryptedPlayerPrefs.SetString("EnergyFullTime", newTime.ToString("yyyy-MM-dd HH:mm:ss"));
    }

    public static void CostOneEnergy()
    {
        ChangeFullTime(EnergyRefreshMinute);
    }

    public static void InitEnegy()
    {
        EncryptedPlayerPrefs.SetInt(ENERGY, maxEnergy);
    }

    public static bool IsEnergyFull()
    {
        return GetEnergy() == maxEnergy;
    }
}
