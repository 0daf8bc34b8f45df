/*
 * Toggles every child renderer of obj that was enabled at the first Update, based on the main
 * camera. It hides them when obj is farther than checkDistance plus 5 or is behind the camera, and
 * shows them again only when obj is within checkDistance and in front. The gap between the two
 * distances stops flicker at the edge. Awake doubles checkDistance, so the default 35 shows within
 * 70 and hides beyond 75, compared as 4900 and 5625.
 */
using MoreMountains.Tools;
using System.Collections.Generic;
using UnityEngine;

public class CharacterDistanceChecker : MonoBehaviour {
	private enum State {
		Setup,
		Update,
	}

	[SerializeField] GameObject obj = default;
	[SerializeField] public float checkDistance = 35;
	protected float checkDistanceFarOffset = 5;

	protected float checkDistanceSq;
	protected float checkDistanceFarSq;

	private Camera refCamera;
	private List<Renderer> switchingList = new List<Renderer>();
	private bool isEnabled = true;
	private State curState = State.Setup;
	void Awake() {
		// Doubled only here; OnValidate recomputes the squares from the current value without
		// doubling.
		checkDistance *= 2f;
		SetupDistanceSq();
		refCamera = Camera.main;
	}

	void Update() {
		if(obj == null) {
			return;
		}
		switch (curState) {
			case State.Setup: {
					// Renderers are collected on the first frame, so those disabled at that moment
					// are never switched on later.
					SetupRenderList();
					curState = State.Update;
					break;
				}
			case State.Update: {
					CheckActive();
					break;
				}
		}
	}

	void SetupRenderList() {
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
		foreach (var render in renderers) {
			if (render.enabled) {
				switchingList.Add(render);
			}
		}
	}

	void CheckActive() {
		//カメラの方にレンダラーフラグの有効を切り替える。
		if (refCamera == null) {
			return;
		}

		var nowPos = refCamera.transform.position;
		var targetObjPos = obj.transform.position;
		var targetObjDirection = targetObjPos - nowPos;

		var distSq = Vector3.SqrMagnitude(targetObjPos - nowPos);
		var setFlag = false;
		if (isEnabled) {
			if (distSq > checkDistanceFarSq || !IsInCameraFront(refCamera.transform.forward, targetObjDirection)) {
				setFlag = true;
			}
		} else if (distSq < checkDistanceSq && IsInCameraFront(refCamera.transform.forward, targetObjDirection)) {
			setFlag = true;
		}

		if (setFlag) {
			foreach (var i in switchingList) {
				i.enabled = !isEnabled;
			}
			isEnabled = !isEnabled;
		}
	}
	/// <summary>
	/// True when obj lies within 90 degrees of the camera's forward; an obj exactly at the camera
	/// gives a zero vector and counts as behind.
	/// </summary>
	bool IsInCameraFront(Vector3 cameraFowardVec, Vector3 myDirection) =>
		// 正規化を行って単位ベクトルにしてやる
		Vector3.Dot(cameraFowardVec, myDirection.normalized) > 0;

	void SetupDistanceSq() {
		checkDistanceSq = checkDistance * checkDistance;
		var checkDistanceFar = checkDistance + checkDistanceFarOffset;
		checkDistanceFarSq = checkDistanceFar * checkDistanceFar;
	}
	void OnValidate() {
		SetupDistanceSq();
	}

}
