/*
 * Deals an enemy attack through particle collisions, using that enemy type's attack entry at
 * attackIndex. Colliders tagged "DHitBox" take damage; anything else just plays the attack's
 * effect at its position.
 */
using UnityEngine;

public class EnemyAttackParticle : MonoBehaviour
{
	[SerializeField] EnemyType enemyType = default;
	[SerializeField] int attackIndex = default;
	EnemyAttack eAttack;

	void Start() {
		// Attack data comes from this enemy type's entry, at attackIndex.
		var dataSource = ScriptableObjectManager.EnemyData;
		eAttack = dataSource.EnemyList[(int)enemyType].EnemyAttackList[attackIndex];
	}

	void OnParticleCollision(GameObject other) {

		if (!Application.isPlaying) {
			return;
		}

		//ダメージ
		if(other.tag == "DHitBox") {
			Collider col = other.GetComponent<Collider>();
			if (col)  {
				DamageManager.DamageFromEnemy(col, eAttack, transform.position);
			}
		} else {
			EffectManager.EffectPlay(eAttack.effectType, other.transform.position);
		}
	}

}
