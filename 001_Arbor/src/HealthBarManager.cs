/*
 * Shows floating health bars from a fixed pool of five, plus optional damage numbers.
 * DisplayHealthBar first refreshes a bar already following the target, then takes a free bar, and
 * reuses bar 0 when none is free. Each bar in use has a ReturnToPool coroutine that counts down
 * its displayTimeCounter entry and hides the bar at zero. A refresh only resets that counter, so
 * the bar stays up while hits keep coming.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EnergyBarToolkit;

public class HealthBarManager : SingletonMonoBehaviour<HealthBarManager>
{
    public GameObject healthBarPrefab;

    /// <summary>
    /// pool, currentDisplayTarget and displayTimeCounter are parallel arrays indexed by bar slot,
    /// all sized objectPoolLength in Start.
    /// </summary>
    List<EnergyBar> pool = new List<EnergyBar>();
    int objectPoolLength = 5;

    GameObject[] currentDisplayTarget;
    float[] displayTimeCounter;
    public float displayTime = 0.2f;

    void Start()
    {
        for (int i = 0; i < objectPoolLength; i++)
        {
            var healthBarObject = Instantiate(healthBarPrefab,this.transform);
            healthBarObject.name = "HealthBar";
            var energBar = healthBarObject.GetComponent<EnergyBar>();
            energBar.gameObject.SetActive(false);
            pool.Add(energBar);
        }

        currentDisplayTarget = new GameObject[objectPoolLength];
        displayTimeCounter = new float[objectPoolLength];
    }

    public static void DisplayHealthBar(GameObject target, int hp, float damage = -1 ,bool isEnemy = false)
    {
        // A negative damage, the default, shows the bar without a damage number.
        if(damage >= 0 && SingletonMonoBehaviour<Guirao.UltimateTextDamage.UltimateTextDamageManager>.Instance)
        {
            SingletonMonoBehaviour<Guirao.UltimateTextDamage.UltimateTextDamageManager>.Instance.Add(Guirao.UltimateTextDamage.NumberHelper.ToStringScientific(damage), target.transform);
        }

        float  _displayTime = HealthBarManager.Instance.displayTime;

        if (hp <= 0)
        {
            // A dead target's bar is hidden after 0.1 s instead of displayTime.
            _displayTime = 0.1f;
        }

        for (int i = 0; i < HealthBarManager.Instance.pool.Count; i++)
        {
            // The active check skips slots whose bar has already been hidden.
            if(HealthBarManager.Instance.currentDisplayTarget[i] == target && HealthBarManager.Instance.pool[i].gameObject.activeInHierarchy)
            {
                HealthBarManager.Instance.displayTimeCounter[i] = _displayTime;
                HealthBarManager.Instance.pool[i].SetValueCurrent(hp);
                return;
            }
        }

        for (int i = 0; i < HealthBarManager.Instance.pool.Count; i++)
        {
            if (!HealthBarManager.Instance.pool[i].gameObject.activeInHierarchy)
            {
                var fo = HealthBarManager.Instance.pool[i].transform.GetComponent<EnergyBarFollowObject>();

                HealthBarManager.Instance.pool[i].gameObject.SetActive(true);

                fo.followObject = target;
                HealthBarManager.Instance.pool[i].SetValueCurrent(hp);

                // StartCoroutine runs ReturnToPool up to its first yield at once, so the slot's
                // counter is set and one frame's deltaTime is already subtracted before this line
                // returns.
                HealthBarManager.Instance.StartCoroutine(HealthBarManager.Instance.ReturnToPool(HealthBarManager.Instance.pool[i].gameObject, _displayTime,i,isEnemy));
                HealthBarManager.Instance.currentDisplayTarget[i] = target;
                return;
            }
        }

        // With all bars busy, bar 0 is taken over; resetting its counter extends its running
        // ReturnToPool coroutine.
        Debug.Log("HealthBarのプールサイズが足りていません");
        var followobj = HealthBarManager.Instance.pool[0].transform.GetComponent<EnergyBarFollowObject>();
        HealthBarManager.Instance.pool[0].gameObject.SetActive(true);
        followobj.followObject = target;
        HealthBarManager.Instance.pool[0].SetValueCurrent(hp);
        HealthBarManager.Instance.displayTimeCounter[0] = _displayTime;
        HealthBarManager.Instance.currentDisplayTarget[0] = target;
    }

    IEnumerator ReturnToPool(GameObject barObject, float delay, int index, bool isEnemy)
    {
        displayTimeCounter[index] = delay;

        while (displayTimeCounter[index] > 0)
        {
            displayTimeCounter[index] -= Time.deltaTime;
            yield return null;
        }

        // Resets the bar to 100 before hiding it, then frees the slot for a new target.
        pool[index].SetValueCurrent(100);
        barObject.SetActive(false); 
        currentDisplayTarget[index] = null;
    } 
}
