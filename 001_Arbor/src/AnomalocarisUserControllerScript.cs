using UnityEngine;

/// <summary>
/// Handles all input from the user.  Based on that it calls the methods or sets the variables
/// on the Character Manager.
/// All non player input that the controller uses such as gravity should be handled through
/// the AI controller.
/// </summary>
public class AnomalocarisUserControllerScript : MonoBehaviour
{
    public float upDownChangeSpeed = 3;
    public AnomalocarisCharacterScript anomalocarisCharacter;

    void Start()
    {
        // Replaces any reference assigned in the inspector with the component on this object.
        anomalocarisCharacter = GetComponent<AnomalocarisCharacterScript>();
    }


    void Update()
    {
        if (Input.GetKeyDown("h"))
        {
            anomalocarisCharacter.Hit();
        }
        if (Input.GetButtonDown("Fire1"))
        {
            anomalocarisCharacter.Attack();
        }
        if (Input.GetKeyDown("z"))
        {
            anomalocarisCharacter.Shrink();
        }
        if (Input.GetKey("n"))
        {
            // upDownSpeed changes by upDownChangeSpeed per second within -1..1. With the default
            // of 3, it goes from 0 to -1 in about 0.33 s.
            anomalocarisCharacter.upDownSpeed = Mathf.Clamp(anomalocarisCharacter.upDownSpeed - (upDownChangeSpeed * Time.deltaTime), -1, 1);
        }
        if (Input.GetKey("u"))
        {
            anomalocarisCharacter.upDownSpeed = Mathf.Clamp(anomalocarisCharacter.upDownSpeed + (upDownChangeSpeed * Time.deltaTime), -1, 1);
        }

    }

    //入力の衝突判定とかだから、これはUpdate内だとおかしくなります
    void FixedUpdate()
    {
        float v = Input.GetAxis("Vertical");
        float h = Input.GetAxis("Horizontal");

        anomalocarisCharacter.turnSpeed = h;
        anomalocarisCharacter.forwardSpeed = v;

        // Eases back toward 0 every step, so it returns to level after n or u is released.
        anomalocarisCharacter.upDownSpeed = Mathf.Lerp(anomalocarisCharacter.upDownSpeed, 0, Time.deltaTime);
    }
}
