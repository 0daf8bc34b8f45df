/*
 * Homing missile aimed at the deer hitbox. Start takes the target from DeeeerManager and picks a
 * random Perlin seed. Each UpdateMe, skipped while time is paused, turns the missile toward the
 * target at up to rotSpeed degrees per second and then adds Perlin wobble. It moves forward at
 * speed only when IsActive.
 */
using UnityEngine;

public enum SharkMissileState {
    FindTarget,
    FireTarget,
}

public class SharkMissile : UpdateFromEx {
    [SerializeField] float speed = 5f;
    [SerializeField] float rotSpeed = 180f;
    
    Transform target;
    [SerializeField] EffectType effect;
    public bool IsActive;

    [SerializeField] Vector2 noise;
    [SerializeField] float noiseSpeed;
    float random;

    private void Start()
    {
        target = DeeeerManager.Instance.DHitboxScript.transform;
        random = Random.Range(0, 100);
    }

    /// <summary>
    /// Update周りのコード
    /// </summary>
    public override void UpdateMe() {
        if (Time.timeScale == 0) return;

        Vector3 anglularAdd = Vector3.zero;
        // PerlinNoise is roughly 0..1, so subtracting 0.5 centres the wobble at about ±noise.x/2
        // degrees.
        anglularAdd.x += (Mathf.PerlinNoise(noiseSpeed * Time.time, random) - 0.5f) * noise.x;
        anglularAdd.y += (Mathf.PerlinNoise(random, noiseSpeed * Time.time) - 0.5f) * noise.y;

        //ターゲット方向のベクトルを取得
        Vector3 relativePos = target.transform.position - transform.position;

        //自分の前方向とターゲット方向の角度を測る。
        float angle = Vector3.Angle(transform.TransformDirection(Vector3.forward), relativePos);

        //何度回転するか、フレーム感覚で求める。
        var step = rotSpeed * Time.deltaTime;

        //ターゲット方向のベクトルを回転情報に変換
        Quaternion targetRotation = Quaternion.LookRotation(relativePos);

        //ターゲット方向へ回転させる。
        var weight = step / angle;
        // weight = step / angle turns by about step degrees. With rotSpeed 180 and dt 0.02, step
        // is 3.6; at angle 36 the weight is 0.1. Slerp clamps any weight above 1, so a small angle
        // snaps to the target.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, weight);

        //ブレ幅を適用 回転処理の後じゃないと、角度が0度になった際に180度回転判定になるのでできない。
        transform.Rotate(anglularAdd);

        // Rotation still runs while inactive, so the missile keeps aiming before launch.
        if (IsActive == false) return;
        transform.position += transform.TransformDirection(Vector3.forward) * speed * Time.deltaTime;
    }
}
