using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the attached Text with the application version at Start.
/// </summary>
[RequireComponent(typeof(Text))]
public class VersionText : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Text>().text = "version : " + Application.version;
    }
}
