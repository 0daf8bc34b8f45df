// Stand-in for Energy Bar Toolkit (EnergyBar, EnergyBarFollowObject, RepeatedRendererUGUI): plain, keeps values.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    public int valueCurrent;
    public int valueMax = 100;

    public void SetValueCurrent(int value) => valueCurrent = value;
}

public class EnergyBarFollowObject : MonoBehaviour
{
    public GameObject followObject;
}

namespace EnergyBarToolkit
{
    public class RepeatedRendererUGUI : MonoBehaviour
    {
        public int repeatCount;
    }
}
