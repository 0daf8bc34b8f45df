using UnityEngine;

public class FollowX : MonoBehaviour {
    [SerializeField]
    Transform t;
	
	// Update is called once per frame
	void Update () {
        // Copies only t's world X each frame. This object's Y and Z are left as they are.
        transform.SetPositionX(t.position.x);
	}
}
