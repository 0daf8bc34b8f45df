using UnityEngine;
#if UNITY_PS4
using UnityEngine.PS4;
#endif

public class PS4SaveDataDialog
{

}
