/*
 * Fades the skinned mesh as the main camera comes close. Within tStartDistance, the _Color alpha
 * becomes the distance divided by tStartDistance, so half that distance gives 0.5. Beyond it, the
 * color returns to opaque white.
 */
using UnityEngine;

public class TransparentShaderController : UpdateFromEx
{
    Transform camTransform;

    [SerializeField]
    SkinnedMeshRenderer smeshRenderer;

    [SerializeField]
    float tStartDistance=1f;

    [SerializeField]
    float tEndDistance=0.1f;

    private void Start()
    {
        camTransform = Camera.main.transform;
    }


    private void OnDisable()
    {
    }

    public override void UpdateMe()
    {
        float dist = Vector3.Distance(transform.position, camTransform.position);

        if (dist < tStartDistance)
        {
            Color c;
            
            if (dist == 0)
            {
                c = new Color(1, 1, 1, 0);
            }
            else
            {
                c = new Color(1, 1, 1, dist / tStartDistance);
            }


            // Reading .material gives this renderer its own material instance, so other renderers
            // are unaffected.
            smeshRenderer.material.SetColor("_Color", c);
        }
        else {
            smeshRenderer.material.color = Color.white;
        }
    }
}
