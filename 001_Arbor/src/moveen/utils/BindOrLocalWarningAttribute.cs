using UnityEngine;

namespace moveen.utils
{
    /// <summary>
    /// （GetComponent、GetComponentsInChildren、FindObjectOfTypeのいずれか）の方法で使用されることを予期している MonoBehaviour のためのものである。
    /// </summary>
    public class BindOrLocalWarningAttribute : PropertyAttribute { }
}
