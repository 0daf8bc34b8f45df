/*
 * Hit box on one part of the boss dog that forwards damage to the boss and reports its own
 * destruction once per life. Damage passed on is damage / Durability / 5, so 50 damage on 100
 * durability passes 0.1. Car boxes pass on at most canDamagePer in total: at 19.95 a 0.1 hit is
 * trimmed to 0.05, and later hits pass nothing. Sheep boxes pass nothing, and after both arms
 * break they ignore damage. After destruction, Sheep boxes become destroyable again 3 s later with
 * HP back at 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Which part of the boss dog a hit box stands for.
/// </summary>
public enum BossDogHitType
{
	Sheep,
	PoliceCarR,
	PoliceCarL,
	Dog,
}

public class BossDogHitBox : ObjectHasHealthBar {
	[SerializeField] BossDog bossDog = default;
	[SerializeField] BossDogHitType hitType = default;
	bool canDestroy = true;
	float damagedPer;

	public override void GetDamage(float damage) {
		float per = damage / Durability;
		per /= 5f;
		if (hitType == BossDogHitType.Sheep) {
			if (bossDog.BothArmBroken) {
				return;
			}
		} else if(hitType == BossDogHitType.Dog) {
			bossDog.EnemyController.GetDamage(per);
		} else {
			if (damagedPer > canDamagePer) {
				return;
			}
			damagedPer += per; 
			if (damagedPer > canDamagePer) {
				per -= damagedPer - canDamagePer;
			}
			bossDog.EnemyController.GetDamage(per);
		}
		base.GetDamage(damage);
	}
	float waitNextTime = 3f;
	float canDamagePer = 20f;
	public override void Destroy() {
		if (!canDestroy) {
			return;
		}
		canDestroy = false;
		EffectManager.EffectPlay(bossDog.DestroyedEfectType, transform.position);
		bossDog.HitBoxDestroyed(hitType);
		if (hitType == BossDogHitType.Sheep) {
			StartCoroutine(wait());
		}
		if(hitType == BossDogHitType.PoliceCarR || hitType == BossDogHitType.PoliceCarL) {
			transform.parent.DOLocalRotate(transform.parent.localEulerAngles + bossDog.RotateCarAngles, bossDog.RotatedDuration);
			SoundManager.PlaySound_PitchRandom(20, 10f);
		}
		if (hitType == BossDogHitType.Dog) {
			transform.parent.GetComponent<BossDogOnly>().Die();
		}
	}
	/// <summary>
	/// Re-arms a destroyed Sheep box after waitNextTime seconds by allowing Destroy again and
	/// refilling HP.
	/// </summary>
	IEnumerator wait() {
		yield return new WaitForSeconds(waitNextTime);
		canDestroy = true;
		HP = 100;
	}


}
