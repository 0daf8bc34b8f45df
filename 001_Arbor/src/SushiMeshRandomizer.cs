using UnityEngine;

public class SushiMeshRandomizer : MonoBehaviour
{
	[SerializeField] MeshFilter meshFilter;

	// Start is called before the first frame update
	void Start() {
		
	}
}
