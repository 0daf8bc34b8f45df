// Stand-in for FImpossible's Bones Stimulator (vibration of bones): plain, keeps values.
using UnityEngine;

namespace FIMSpace.BonesStimulation
{
    public class FBonesStim_Vibrate : MonoBehaviour
    {
        public float BaseSpeed;
        public float BaseRange;
    }
}
