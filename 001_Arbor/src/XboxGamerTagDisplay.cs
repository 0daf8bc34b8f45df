/*
 * Destroys its own GameObject on Start, so the text and image fields are never used.
 */
using UnityEngine;
using UnityEngine.UI;

public class XboxGamerTagDisplay : MonoBehaviour
{
    [SerializeField] Text _text;
    [SerializeField] Image _image;

    void Start()
    {
        Destroy(gameObject);
    }
}
