/*
 * Deactivates its GameObject at Start when activePS is true, otherwise leaves it active.
 */
using UnityEngine;

public class PlayStationSetActive : MonoBehaviour
{
    public bool activePS;
    void Start()
    {
        gameObject.SetActive(!activePS);
    }
}
