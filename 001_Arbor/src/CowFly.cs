/*
 * While IsRiding is set, copies the dragon's Animator state onto the cow. A change in the dragon's
 * Fly flag starts or stops the milk effect. The dragon's movement axes drive the cow's isWalking
 * flag. MilkStart and MilkFinish also set the cow's isFlying flag, so the next Update sees both
 * flags equal again.
 */
using UnityEngine;
using System;
using moveen.example;

public class CowFly : MonoBehaviour
{
    public bool IsRiding = true;

    Animator animator_dragon;
    [SerializeField]
    Animator animator_cow;

    public Chikubi[] chikubis;
    public ParticleSystem[] particles;

    [SerializeField]
    AudioSource moo;

    /// <summary>
    /// Serializable so that the Chikubi entries can be edited in the Inspector.
    /// </summary>
    [Serializable]
    public class Chikubi
    {
        public Transform top;
        public Transform angle;
    }

    void Start()
    {
        animator_dragon = GetComponent<Animator>();
    }
    
    void Update()
    {
        if (!IsRiding) return;

        //Animator on the dragon
        bool anim_dragon_fly = animator_dragon.GetBool("Fly");
        // The cow's isFlying flag records the last state applied, so MilkStart or MilkFinish runs
        // once per change of the dragon's Fly flag, not every frame.
        if (anim_dragon_fly != animator_cow.GetBool("isFlying"))
        {
            if (anim_dragon_fly) MilkStart();
            else MilkFinish();
        }

        // For example, vertical 0.05 and horizontal -0.06 give a sum of 0.11, so the cow walks.
        float anim_dragon_vertical = animator_dragon.GetFloat("Vertical");
        float anim_dragon_h = animator_dragon.GetFloat("Horizontal");
        // Either axis moving makes the cow walk, whatever their signs.
        if (Mathf.Abs(anim_dragon_vertical)
            + Mathf.Abs(anim_dragon_h)
            > 0.1f)
        {
            animator_cow.SetBool("isWalking", true);
        }
        else
        {
            animator_cow.SetBool("isWalking", false);
        }
        
    }

    public void MilkStart()
    {
        Moo();
        animator_cow.SetBool("isFlying", true);
        // The loop runs over chikubis.Length, so particles must have at least that many entries.
        for (int i = 0; i < chikubis.Length; i++)
        {
            particles[i].Play();
        }
    }

    public void MilkFinish()
    {
        animator_cow.SetBool("isFlying", false);
        for (int i = 0; i < chikubis.Length; i++)
        {
            particles[i].Stop();
        }

    }

    void Moo()
    {
        moo.Play();
    }
}
