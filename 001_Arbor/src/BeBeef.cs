/*
 * Shows the beef and detaches it to the scene root before hiding the cow, so hiding the cow cannot
 * also hide the beef.
 */
using UnityEngine;

public class BeBeef : MonoBehaviour {
    [SerializeField]
    GameObject cow;
    [SerializeField]
    GameObject beef;

	public void LetsBeBeef()
    {
        beef.SetActive(true);
        beef.transform.parent = null;

        cow.SetActive(false);
    }

}
