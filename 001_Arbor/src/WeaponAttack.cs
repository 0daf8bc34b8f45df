using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Fires the weapon again and again at random intervals. Each shot plays a particle effect and a
/// sound, pushes bodyRig back along world -Z and restarts a DOTween animation.
/// </summary>
public class WeaponAttack : MonoBehaviour {
    [SerializeField] ParticleSystem fireParticle;
    [SerializeField] AudioSource fireSFX;
    [SerializeField] Rigidbody bodyRig;
    [SerializeField] float powerReat;
    [SerializeField] DOTweenAnimation dOTweenAnimation;

    private void Start()
    {
        StartCoroutine(shotLoop());
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.A))
        {
            
        }
	}

    IEnumerator shotLoop()
    {
        // The loop has no exit. It ends only when Unity stops the coroutine, for example when the
        // object is deactivated or destroyed.
        while (true)
        {
            // Each wait is a fresh random value between 0.5 and 1.4 seconds.
            float reloadTime = Random.Range(0.5f, 1.4f);
            yield return new WaitForSeconds(reloadTime);
            Shot();
        }
    }

    void Shot()
    {
        fireParticle.Play();
        fireSFX.Play();
        // Uses the default ForceMode.Force, so powerReat is applied as a force for this one step.
        bodyRig.AddForce(0f, 0f, -powerReat);
        dOTweenAnimation.DORestart();
    }


}
