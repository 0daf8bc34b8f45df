/*
 * A grabbable lightsaber that registers its grab type on Start. When useKinematic is set, its
 * rigidbody is kinematic while idle and non-kinematic only while held. Grabbing plays a sound and
 * hides the light object, and releasing shows it again.
 */
using UnityEngine;

[SerializeField]
public class Lightsaber : Grabbable
{

    [SerializeField]
    private GameObject light;

    [SerializeField]
    private Rigidbody rigidbody;

    /// <summary>
    /// When false, this class never touches the rigidbody's kinematic flag.
    /// </summary>
    [SerializeField]
    private bool useKinematic = true;

    void Start()
    {
        // kinematic にしないと掴む際にぷるぷる震える
        if (useKinematic)
        {
            rigidbody.isKinematic = true;
        }
        GrabType = GrabType.Lightsaber;
    }

    public override void GrabbedStart()
    {
        // 掴まれている間だけ kinematic を解除
        if (useKinematic)
        {
            rigidbody.isKinematic = false;
        }
        SoundManager.PlaySound(SoundName.SE_Lightsaber);
        light.SetActive(false);
        base.GrabbedStart();
    }

    public override void GrabbedFinish()
    {
        if (useKinematic)
        {
            rigidbody.isKinematic = true;
        }
        light.SetActive(true);
        base.GrabbedFinish();
    }

}
