/*
 * Makes an enemy tumble when its trigger meets an object carrying CarPath. The push points from
 * the closest contact point to the enemy. After each tumble it ignores further hits for one
 * second.
 */
using UnityEngine;

[RequireComponent(typeof(EnemyHitBox))]
public class EnemyBlowOff : UpdateFromEx {

	float invincibleTime = 1f;
	float lastBlowOffTime;
	public bool enableBlowOff = true;

	EnemyController enemyController;
	void Awake() {
		// Sets this component's update order to 4.
		order = 4;
	}
	// Start is called before the first frame update
	void Start() {
		enemyController = GetComponent<EnemyHitBox>().EnemyControllerScript;
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.GetComponent<CarPath>()) {
			blowOff(other.ClosestPoint(transform.position));
		}
	}
	void blowOff(Vector3 hitPos) {
		if(Time.time - lastBlowOffTime < invincibleTime) {
			return;
		}
		lastBlowOffTime = Time.time;
		enemyController.Tumble(transform.position - hitPos);
	}
}
