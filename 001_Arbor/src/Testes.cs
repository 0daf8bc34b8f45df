/*
 * At Start, logs the names of three objects tagged MainCamera, which needs at least three to
 * exist; UpdateMe does nothing.
 */
using UnityEngine;

public class Testes : UpdateFromEx
{
    private void Start()
    {
        var cams = GameObject.FindGameObjectsWithTag("MainCamera");

        Debug.Log("Name:" + cams[0].name);
        Debug.Log("Name:" + cams[1].name);
        Debug.Log("Name:" + cams[2].name);
    }

    public override void UpdateMe()
    {

    }
}
