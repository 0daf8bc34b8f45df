/*
 * An update-loop component whose Start and UpdateMe are both empty.
 */
using UnityEngine;

public class DModeChange : UpdateFromEx
{
    private void Start()
    {
    }

    public override void UpdateMe()
    {
    }
}
