/*
 * A Projectile whose UpdateMe only defers to the base update.
 */
using UnityEngine;

public class GoldenGun : Projectile {
  LayerMask layerMask = 2;

  internal RaycastHit rayCastHit;
  internal Ray ray;
  public override void UpdateMe() {
    base.UpdateMe();
  }
}
