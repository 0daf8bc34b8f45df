/*
 * Drives a rigidbody with boosters. While the Human button is held, it applies sideways dashes and
 * forward, backward and upward thrust relative to the main camera. Pressing and releasing the
 * button starts and stops every Booster's particles and the boost sounds. View turns its transform
 * toward a target. All dashes share one cooldown timestamp.
 */
using System.Collections.Generic;
using UnityEngine;
using InControl;

namespace Test
{
    public class View : MonoBehaviour
    {
        public Transform Target;
        private void Update()
        {
            transform.LookAt(Target, Vector3.up);
        }
    }

    public class Booster : MonoBehaviour
    {
        public ParticleSystem[] particles;

        public void BoostStart()
        {
            for(int i=0; i<particles.Length; i++)
            {
                particles[i].Play();
            }
        }

        public void BoostFinish()
        {
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].Stop();
            }
        }
    }

    public class BoosterController : UpdateFromEx
    {
        [SerializeField]
        private List<Booster> Boosters;
        [SerializeField]
        private Rigidbody rigidbody;
        [SerializeField]
        private float boosterForce;
        [SerializeField]
        private float boosterForce_front;
        [SerializeField]
        private float boosterForce_jump;
        [SerializeField]
        private float effectSpeed;
        [SerializeField]
        private AudioSource sfx_in_boost;
        [SerializeField]
        private AudioSource sfx_exp_boost;
        [SerializeField]
        private AudioSource sfx_end_boost;
        [SerializeField]
        private GameObject boostExpObj;
        [SerializeField]
        private float boostCoolTime = 0.5f;

        /// <summary>
        /// Time of the last accepted dash, updated only by CanBoost. Start sets it, so no dash is
        /// possible during the first boostCoolTime seconds.
        /// </summary>
        private float lastBoostTime;

        void Start()
        {
            lastBoostTime = Time.time;

            // Stopping the boost at startup also plays the end-boost sound and zeroes horizontal
            // velocity.
            boost(false);
        }

        public override void UpdateMe()
        {
            // All input is ignored while TimeScaleManager.TimeScale is below 1.
            if (TimeScaleManager.TimeScale < 1.0f)
                return;

            if (InputUtility.GetButtonDown("Human"))
                boost(true);

            if (InputUtility.GetButtonUp("Human"))
                boost(false);


            if (InputUtility.GetButton("Human"))
            {
                // Left
                if (Input.GetKeyDown(KeyCode.A) || InputManager.ActiveDevice.LeftStick.Left.IsDown(0.5f))
                {
                    if(CanBoost())
                    {
                        boostExplosion();
                        rigidbody.AddForce(boosterForce * -Camera.main.transform.right);
                    }
                }

                // Right
                if (Input.GetKeyDown(KeyCode.D) || InputManager.ActiveDevice.LeftStick.Right.IsDown(0.5f))
                {
                    if (CanBoost())
                    {
                        boostExplosion();
                        rigidbody.AddForce(boosterForce * Camera.main.transform.right);
                    }
                }

                // Front
                if (InputUtility.LeftStick.y > 0.5f)
                    rigidbody.AddForce(boosterForce_front * Camera.main.transform.forward * Time.deltaTime);

                // Forward and backward thrust is scaled by Time.deltaTime every frame. Stick
                // values between -0.5 and 0.5 give no thrust.
                if (InputUtility.LeftStick.y < -0.5f)
                    rigidbody.AddForce(boosterForce_front * -Camera.main.transform.forward * Time.deltaTime);

                // Jump
                if (InputUtility.GetButton("Jump"))
                {
                    // Upward thrust applies only while Jump is held together with Human.
                    rigidbody.AddForce(boosterForce_jump * Camera.main.transform.up * Time.deltaTime);
                }
            }
        }

        bool CanBoost()
        {
            // The check also consumes the cooldown. With boostCoolTime 0.5, a dash at 10.0s blocks
            // any other dash until 10.5s, and a second call in the same frame returns false.
            if(Time.time - lastBoostTime >= boostCoolTime)
            {
                lastBoostTime = Time.time;

                return true;
            }

            return false;
        }

        void boostExplosion()
        {
            sfx_exp_boost.Play();

            // Clones boostExpObj at the template's own pose and then activates the clone.
            GameObject explosion = Instantiate(boostExpObj, boostExpObj.transform.position, boostExpObj.transform.rotation);

            explosion.SetActive(true);
        }

        void boost(bool enabled)
        {
            foreach (Booster b in Boosters)
            {
                if (enabled)
                    b.BoostStart();
                else
                    b.BoostFinish();
            }

            if (enabled)
            {
                sfx_in_boost.Play();
            }
            else
            {
                sfx_in_boost.Stop();
                sfx_end_boost.Play();
                // Ending a boost keeps only vertical velocity, so sideways and forward motion
                // stops while rising or falling continues.
                rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
            }
        }

        public void BoostStart()
        {
            boost(true);
        }
        public void BoostStop()
        {
            boost(false);
        }
    }
}
