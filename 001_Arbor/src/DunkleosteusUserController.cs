using UnityEngine;

/// <summary>
/// Handles all input from the user.  Based on that it calls the methods or sets the variables
/// on the Character Manager.
/// All non player input that the controller uses such as gravity should be handled through
/// the AI controller.
/// </summary>
public class DunkleosteusUserController : MonoBehaviour
{
    private DunkleosteusCharacter dunkleosteusCharacter;

    void Start()
    {
        dunkleosteusCharacter = GetComponent<DunkleosteusCharacter>();
    }


    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            dunkleosteusCharacter.Attack();
        }

        dunkleosteusCharacter.turnSpeed = Input.GetAxis("Horizontal");
        // Vertical drives upDownSpeed, not forward speed. The sign is flipped, so a positive axis
        // gives a negative value.
        dunkleosteusCharacter.upDownSpeed = -Input.GetAxis("Vertical");
    }
}
