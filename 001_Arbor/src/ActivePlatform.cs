/*
 * Shows or hides its own GameObject from the serialized PC flag, checking in both Start and
 * OnEnable so the state is applied again each time the object is re-enabled.
 */
using Packages.AsyncAwaitUtil.Source;
using UnityEngine;
using UnityEngine.UI;

public class ActivePlatform : MonoBehaviour
{
    private void Start()
    {
        CheckActivePlatform();
    }

    private void OnEnable()
    {
        CheckActivePlatform();
    }

    void CheckActivePlatform()
    {
        gameObject.SetActive(PC);
    }

    [SerializeField]
    bool PC = true;
    [SerializeField]
    bool Xbox = true;
    [SerializeField]
    bool MS_Store = true;
    [SerializeField]
    bool PS4 = true;
    [SerializeField]
    bool Switch = true;
}
