/*
 * Pooled sushi projectile. Initialize picks a random mesh, registers with the sushi equipment, and
 * lobs a Rigidbody toward a point maxRange ahead of the main camera. On collision it makes an
 * anchor under the hit object and turns kinematic, and UpdateMe copies the anchor's pose so it
 * sticks to moving things. Explode deals area damage 5, then, like Destroy, removes the anchor and
 * returns to the pool.
 */
using UnityEngine;

public class SushiBomb : UpdateFromEx, IProjectile {
	private ProjectileData projectileData;
	private HitData hitData;
	private Ray ray;
	private float lifeTime = 3f;
	private float maxRange = 35f;
	private float deltaTime;
	private Rigidbody rigidbody;

	DEquip_Sushi sushi;
	Transform target;
	MeshFilter meshFilter;

	public void Initialize(ProjectileData aProjectileData)
	{
		if (meshFilter == null) meshFilter = GetComponentInChildren<MeshFilter>();
		int index = Random.Range(0, ScriptableObjectManager.EffectData.SushiMeshes.Count);
		meshFilter.mesh = ScriptableObjectManager.EffectData.SushiMeshes[index];

		if (sushi == null)
		{
			sushi = (DEquip_Sushi)DeeeerManager.Instance.DEquipCheckerScript.DEquipments[DEquipType.DLC_Sushi].Equipment;
		}
		// Removing before adding keeps a reused pooled object registered once.
		sushi.RemoveSushi(this);
		sushi.AddSushi(this);

		projectileData = aProjectileData;
		this.gameObject.transform.position = aProjectileData.startPosition;
		this.gameObject.layer = ProjectileManager.projectileLayer;

		rigidbody = gameObject.GetComponent<Rigidbody>();
		if (rigidbody == null)
		{
			rigidbody = gameObject.AddComponent<Rigidbody>();
		}
		rigidbody.isKinematic = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularDrag = 1;

		//物理原理
		GameObject cameraObject = Camera.main.gameObject;
		Vector3 V0;
		V0 = Vector3.zero;
		Vector3 target = cameraObject.transform.position + cameraObject.transform.forward * maxRange - gameObject.transform.position;
		float y = target.y;
		float x = target.magnitude;
		// Replaces the height with half the distance to aim upward: a flat target 20 away becomes
		// (0, 10, 20).
		target.y = x / 2f;
		x = x + y;
		// Flat case: x stays 20, so speed is sqrt(20 × 9.81) ≈ 14.0, halved below to about 7.0
		// along the raised direction.
		float speed = Mathf.Sqrt(Mathf.Abs(x) * Physics.gravity.magnitude);
		rigidbody.velocity = V0 + speed * target.normalized / 2;
		// The Vector2 converts to a Vector3 with z 0, giving a random spin.
		rigidbody.AddRelativeTorque(Random.insideUnitCircle * 100);
	}

	/// <summary>
	/// Update周りのコード
	/// </summary>
	public override void UpdateMe()
	{
		base.UpdateMe();
		if (target)
		{
			// The anchor is parented to what was hit, so copying its pose carries the sushi along.
			transform.position = target.transform.position;
			transform.eulerAngles = target.transform.eulerAngles;
		}
	}

	/// <summary>
	/// Updateから呼び出される
	/// </summary>
	public void Explode()
	{
		sushi.RemoveSushi(this);
		AreaDamage.DamageFromDeer(DAttackType.DLC_Sushi, 5f, transform.position);
		Destroy();
	}

	/// <summary>
	/// プールにオブジェクトを返します
	/// </summary>
	public void Destroy()
	{
		// The anchor is a separate GameObject, so it is destroyed here rather than left behind.
		if (target) Destroy(target.gameObject);
		target = null;
		PoolManager.ReturnObjectToPool(this.projectileData.prefab, gameObject);
	}

	private void OnCollisionEnter(Collision other)
	{
		// A later collision replaces any earlier anchor.
		if (target) Destroy(target.gameObject);
		target = new GameObject("Sushi Position").transform;
		target.parent = other.transform;
		target.transform.position = transform.position;
		target.transform.rotation = transform.rotation;
		// Kinematic stops physics moving it, so only the anchor sets its pose.
		rigidbody.isKinematic = true;
	}

	public override void OnDisable()
	{
		// sushi stays null if Initialize never ran.
		if (sushi != null)
		{
			sushi.RemoveSushi(this);
		}
		base.OnDisable();
	}
}
