using UnityEngine;

/// <summary>
/// Ammonite(Spam) angle operation input.
/// Based on it It calls a method or sets a variable in Character Manager.
/// I handle all non-player input, such as Gravity
/// You should handle it on Ai controller.
/// </summary>
public class AmmoniteUserController : MonoBehaviour
{
    private AmmoniteCharacter ammoniteCharacter;

    void Start()
    {
        ammoniteCharacter = GetComponent<AmmoniteCharacter>();
    }

    void Update()
    {
        //Jet Attack : Click left mouse button
        if (Input.GetButtonDown("Fire1"))
        {
            ammoniteCharacter.Attack();
        }
        //Damage : H
        if (Input.GetKeyDown("h"))
        {
            ammoniteCharacter.Hit();
        }
        //Eat : p
        if (Input.GetKeyDown("p"))
        {
            ammoniteCharacter.Predation();
        }
        //Death : k
        if (Input.GetKeyDown("k"))
        {
            ammoniteCharacter.Death();
        }
        //Rebirth : r
        if (Input.GetKeyDown("r"))
        {
            ammoniteCharacter.Rebirth();
        }
        //submerge : n
        if (Input.GetKeyDown("n"))
        {
            // The value stays at -1 or 1 until the matching key is released.
            ammoniteCharacter.upDownAcceleration = -1;
        }
        //ascend : u
        if (Input.GetKeyDown("u"))
        {
            ammoniteCharacter.upDownAcceleration = 1;
        }
        //Stop submerging by release n
        if (Input.GetKeyUp("n"))
        {
            // Releasing either key zeroes it, even while the other key is still held.
            ammoniteCharacter.upDownAcceleration = 0;
        }
        //Stop ascending by releasing u
        if (Input.GetKeyUp("u"))
        {
            ammoniteCharacter.upDownAcceleration = 0;
        }
    }
    void FixedUpdate()
    {
        float turn = Input.GetAxis("Horizontal");
        float forward = Input.GetAxis("Vertical");

        // Axis values in -1..1 set accelerations, not speeds.
        ammoniteCharacter.forwardAcceleration = forward;
        ammoniteCharacter.turnAcceleration = turn;
    }
}
