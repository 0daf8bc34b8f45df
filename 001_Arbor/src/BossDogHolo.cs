/*
 * Hologram object whose only reaction to damage is to spin faster: each hit adds addRotateSpeed to
 * the AutoRotate speed instead of calling the base damage handling.
 */
using MoreMountains.Tools;
using UnityEngine;
using DG.Tweening;
public class BossDogHolo : ObjectHasHealthBar {
	[SerializeField] AutoRotate autoRotate = default;
	[SerializeField] Vector3 addRotateSpeed = default;
	public override void GetDamage(float damage) {
		autoRotate.RotationSpeed += addRotateSpeed;
	}

}
