/*
 * Sets a civilian enemy's layer to Layer.Ignore at start and gives it update order 4. The
 * controller is looked up in parents when not assigned, including in edit mode.
 */
using Arbor;
using DG.Tweening;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.AI;

[ExecuteInEditMode]
public class EnemyCivil : UpdateFromEx {
	[SerializeField] EnemyController _EnemyController = default;
	[HideInInspector]
	public EnemyController EnemyControllerScript {
		get {
			if (!_EnemyController) {
				_EnemyController = GetComponentInParent<EnemyController>();
			}
			return _EnemyController;
		}
	}
	void Start() {
		gameObject.layer = (int)Layer.Ignore;
	}
	void Awake() {
		UpdateOrder = 4;
	}
}
