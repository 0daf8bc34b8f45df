using UnityEngine;

/// <summary>
/// Scrolls the skin texture sideways and wraps the offset between 0 and loopOffset. Its speed can
/// be set for running or for the normal pace.
/// </summary>
public class ZebraSkin : UpdateFromEx
{
    float currentOffset;

    Material mat;

    float speed = -0.005f;

    [SerializeField]
    float loopOffset = 0.35f;
    
    private void Start()
    {
        mat = GetComponent<SkinnedMeshRenderer>().material;
    }

    public override void UpdateMe()
    {
          
        currentOffset += Time.deltaTime * speed * 0.5f;

        // A positive speed wraps from loopOffset back to 0, and a negative speed wraps from below
        // 0 up to loopOffset.
        if (currentOffset > loopOffset)
        {
            currentOffset = 0f;
        }
        if (currentOffset < 0)
        {
            currentOffset = loopOffset;
        }

        mat.mainTextureOffset = new Vector2(currentOffset, 0);
    }

    public void SpeedChange_Run()
    {
        // With MoveInput.y = 1, the offset changes by 0.05 per second, so one 0.35 loop takes 7
        // seconds.
        speed = -0.1f * DeeeerManager.MoveInput.y;
    }
    public void SpeedChange_Normal()
    {
        speed = -0.005f;
    }
}
