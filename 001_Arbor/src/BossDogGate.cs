/*
 * Shows the sitting dog only if the saved progress flag is set at start. A hitbox entering the
 * trigger without that flag sees a two-second caution; with it, the boss timeline plays once and
 * the disaster level is set to A.
 */
using System.Collections;
using UnityEngine;

public class BossDogGate : MonoBehaviour
{

    [SerializeField]
    private GameObject Dog_Sit;

    /// <summary>
    /// Cleared after the event fires, so later entries are ignored for this object's lifetime.
    /// </summary>
    private bool active = true;
    private void Start()
    {

        DogSetActive(SaveDataManager.Instance.Load<bool>(SaveKeyUtility.ReachedLV_A, false));
    }

    public void DogSetActive(bool active)
    {
        Dog_Sit.SetActive(active);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag != "DHitBox") return;

        if (!active) return;

        print("BossDogGate");

        if(!SaveDataManager.Instance.Load<bool>(SaveKeyUtility.ReachedLV_A, false))
        {
            // Skipping while the caution shows keeps overlapping entries from starting extra hide
            // coroutines.
            if (!UIManager.Instance.CautionZone_Dog.IsActive)
            {
                UIManager.Instance.CautionZone_Dog.SetActive(true);
                StartCoroutine(WaitAndDisactive());
            }
            return;
        }

        active = false;
        CityTimelineManager.Instance.PlayTimeline(PlayableType.BossDog);
        ThrillManager.Instance.SetDisasterLVOnly(DisasterLevel.A);
        DogSetActive(false);
    }
    IEnumerator WaitAndDisactive()
    {
        yield return new WaitForSeconds(2f);
        UIManager.Instance.CautionZone_Dog.SetActive(false);
    }
}
