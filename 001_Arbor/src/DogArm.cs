using System.Collections;
using System.Collections.Generic;  
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Every interval seconds, hides all Arms, shows two random entries of Arms and plays Wan. The two
/// picks can be the same entry, so one or two arms show.
/// </summary>
public class DogArm : MonoBehaviour {
    [SerializeField] float interval = 1;
    [SerializeField] GameObject RightArm;
    [SerializeField] AudioSource Wan;

    [SerializeField] List<GameObject> Arms;

    int pCount;

    // Use this for initialization
    void Start() {
        // Each cycle starts a new copy of the coroutine after its wait, which keeps the loop
        // going.
        StartCoroutine(randomPunch());
    }

    IEnumerator randomPunch()
    {
        pCount++;
        // After 100 cycles, each cycle waits one extra frame before it picks arms.
        if (pCount > 100) yield return null;

        // The integer Random.Range excludes its upper bound, so the index lies between 0 and Count
        // - 1, and Arms must not be empty.
        int a = Random.Range(0, Arms.Count);
        int b = Random.Range(0, Arms.Count);

        foreach (GameObject g in Arms)
        {
            g.SetActive(false);
        }
        
        Arms[a].SetActive(true);
        Arms[b].SetActive(true);

        Wan.Play();
        yield return new WaitForSeconds(interval);
        StartCoroutine(randomPunch());
    }

	// Update is called once per frame
	void Update () {		
	}
}
