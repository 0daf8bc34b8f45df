/*
 * Registers itself as the katana grab type on Start. Grabbing plays a sound and hides both the
 * katana and effect objects, and releasing shows both again.
 */
using UnityEngine;

[SerializeField]
public class Katana : Grabbable
{
    [SerializeField]
    private GameObject katana;

    [SerializeField]
    private GameObject effect;

    void Start()
    {
        GrabType = GrabType.Katana;
    }

    public override void GrabbedStart()
    {
        SoundManager.PlaySound(SoundName.SE_KatanaStart);
        katana.SetActive(false);
        base.GrabbedStart();
        effect.SetActive(false);
    }

    public override void GrabbedFinish()
    {
        katana.SetActive(true);
        base.GrabbedFinish();
        effect.SetActive(true);
    }

}
