/*
 * Jetpack equipment that, while jump is held in the air, pushes the deer or human rigidbody upward
 * and plays a jet particle effect with sounds. UpdateMe does all the work each frame. It fetches
 * the rigidbodies and the human's ThirdPersonEngine on first use and stops the jet on jump release
 * or when grounded. It shows the UI button only in the Animal or Human state, then applies lift.
 * In the Human state it also adds camera-relative horizontal force from the left stick and turns
 * the body toward the input.
 */
using UnityEngine;

public class DEquip_FlightUnit : DEquipment
{
    [SerializeField]
    private float force_Deer = 2;
    [SerializeField]
    private float force_Human = 1;
    [SerializeField]
    private ParticleSystem jet;

    private Rigidbody rig_Deer;
    private Rigidbody rig_Human;

    [SerializeField] private AudioSource sfx_in_boost;
    [SerializeField] private AudioSource sfx_exp_boost;
    [SerializeField] private AudioSource sfx_end_boost;

    /// <summary>
    /// The engine is used for the human grounded check and for turning in RotateHuman.
    /// </summary>
    private ThirdPersonEngineController.ThirdPersonEngine engine;

    public float m_StationaryTurnSpeed = 180;
    public float m_MovingTurnSpeed = 360;

    private float m_TurnAmount;

    /// <summary>
    /// Init is called from UpdateMe while rig_Deer is still unset.
    /// </summary>
    private void Init()
    {
        rig_Deer = DeeeerManager.Instance.HeadControllerScript.animal._RigidBody;
        rig_Human = DeeeerManager.Instance.DHumanScript.Rigidbody;
        engine = rig_Human.GetComponent<ThirdPersonEngineController.ThirdPersonEngine>();
    }


    public override void OnUnequip()
    {
        if (UIManager.Instance)
            UIManager.Instance.FlightUnitButton.SetActive(false);

        base.OnUnequip();
    }

    public override void OnDisable()
    {
        if (UIManager.Instance)
            UIManager.Instance.FlightUnitButton.SetActive(false);
        base.OnDisable();
    }

    public override void UpdateMe()
    {
        if (!rig_Deer)
        {
            Init();
        }

        // This is checked before IsEquipped, so releasing jump still stops a running jet.
        if (InputUtility.GetButtonUp("Jump"))
        {
            if (jet.isPlaying)
            {
                JetStop();
                return;
            }
        }

        if (!IsEquipped)
        {
            return;
        }

        DSTATE dSTATE = DeeeerManager.CurrentSTATEValue;
        bool active = (dSTATE == DSTATE.Animal || dSTATE == DSTATE.Human);

        UIManager.Instance.FlightUnitButton.SetActive(active);

        switch (dSTATE)
        {
            case DSTATE.Animal:
                if(!DeeeerManager.Instance.HeadControllerScript.animal.IsInAir)
                {
                    // On the ground a running jet is stopped, which plays the end sound once.
                    JetStop();
                    return;
                }
                break;
            case DSTATE.Human:
                if (engine.isGrounded)
                {
                    JetStop();
                    return;
                }
                break;
        }

        if (active)
        {
            if (InputUtility.GetButton("Jump"))
            {
                // A playing sfx_in_boost serves as the sign that the jet has started, so sound and
                // particles start once per boost rather than every frame.
                if (!sfx_in_boost.isPlaying)
                {
                    sfx_in_boost.Play();
                    jet.Play();
                }

                switch (dSTATE)
                {
                    case DSTATE.Animal:
                        // VelocityChange ignores mass, and the deltaTime * 30 factor keeps the
                        // added speed per second roughly constant; for example, force_Deer 2 at 60
                        // fps adds 1 m/s upward per frame.
                        rig_Deer.AddForce(0, force_Deer * Time.deltaTime * 30, 0, ForceMode.VelocityChange);
                        break;
                    case DSTATE.Human:
                        rig_Human.AddForce(0, force_Human * Time.deltaTime * 30, 0, ForceMode.VelocityChange);

                        Vector3 dir = Camera.main.transform.forward * InputUtility.LeftStick.y + Camera.main.transform.right * InputUtility.LeftStick.x;
                        rig_Human.AddForce(dir * 25000 * Time.deltaTime, ForceMode.Force);
                        RotateHuman();
                        break;

                }
            }
        }
    }


    void JetStop()
    {
        if (!jet.isPlaying)
        {
            return;
        }
        jet.Stop();
        sfx_end_boost.Play();
        sfx_in_boost.Stop();
    }

    void RotateHuman()
    {
        Vector3 move = engine.InputController.RelativeInput;
        // convert the world relative moveInput vector into a local-relative
        // turn amount required to head in the desired direction.
        if (move.magnitude > 1f) move.Normalize();
        move = engine.transform.InverseTransformDirection(move);
        m_TurnAmount = Mathf.Atan2(move.x, move.z);

        // With t fixed at 0 this is always m_StationaryTurnSpeed. A target 90 degrees to the right
        // gives a turn amount of about 1.57, which turns the body about 283 degrees per second at
        // the default 180.
        float turnSpeed = Mathf.Lerp(m_StationaryTurnSpeed, m_MovingTurnSpeed, 0);
        engine.transform.Rotate(0, m_TurnAmount * turnSpeed * Time.deltaTime, 0);
    }
}
