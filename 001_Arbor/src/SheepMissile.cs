/*
 * Homing missile that turns toward the DHitboxScript target by at most rotSpeed degrees per
 * second, plus a Perlin-noise wobble. Once IsActive is set, it moves forward at speed until
 * lifeTime runs out. Turning runs even while the missile is inactive, so waiting missiles already
 * face the target. Destroy plays the effect and removes the missile.
 */
using UnityEngine;

public class SheepMissile : ObjectHasHealthBar
{
    private Transform target;
    [SerializeField] private EffectType effect;
    [SerializeField] private float speed = 5f;
    [SerializeField] private float rotSpeed = 180f;
    [SerializeField] private float lifeTime = 10;

    public bool IsActive;
    [SerializeField] Vector2 noise;
    [SerializeField] float noiseSpeed;
    float random;

    void Awake()
    {
        order = 2;

        target = DeeeerManager.Instance.DHitboxScript.transform;
        // An integer offset from 0 to 99 samples a different part of the noise field, so missiles
        // do not wobble in step.
        random = Random.Range(0, 100);
    }

    public override void Destroy()
    {
        EffectManager.EffectPlay(effect,transform.position);
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    public override void UpdateMe()
    {
        Vector3 noiseResult=Vector3.zero;
        noiseResult.x += (Mathf.PerlinNoise(noiseSpeed * Time.time,random)-0.5f)*noise.x;
        noiseResult.y += (Mathf.PerlinNoise(random, noiseSpeed * Time.time) - 0.5f) * noise.y;

        Vector3 targetDir = target.transform.position - transform.position;
        float angle = Vector3.Angle(
                           transform.TransformDirection(Vector3.forward),
                           targetDir
                       );

        float step = rotSpeed * Time.deltaTime;
        Quaternion targetRotation = Quaternion.LookRotation(targetDir);
        // Dividing by the angle caps the turn. With rotSpeed 180 and deltaTime 0.02 the step is
        // 3.6°, so at 36° off t is 0.1 and the slerp turns 3.6°. When less than a step remains, t
        // is above 1 and Slerp clamps it, snapping onto the target.
        float t = step / angle;
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, t);

        transform.Rotate(noiseResult);

        if (!IsActive)
        {
            return;
        }

        // A lifeTime of -1 means no time limit.
        if (lifeTime != -1)
        {
            lifeTime -= Time.deltaTime;
            if (lifeTime < 0)
            {
                Destroy();
            }
        }

        transform.position += transform.TransformDirection(Vector3.forward) * speed * Time.deltaTime;
    }
}
