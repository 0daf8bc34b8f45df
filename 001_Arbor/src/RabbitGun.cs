/*
 * A Projectile subclass with no members of its own. AddProjectile attaches it for RabbitGun shots.
 */
using UnityEngine;

public class RabbitGun : Projectile
{

}
