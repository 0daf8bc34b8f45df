using UnityEngine;

namespace moveen.utils
{
    /// <summary>
    /// 期待するMonoBehaviourをアタッチしてね！
    /// </summary>
    public class BindWarningAttribute : PropertyAttribute { }
}
