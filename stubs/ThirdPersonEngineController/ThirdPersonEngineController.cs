// Stand-in for the third-person controller asset of namespace ThirdPersonEngineController: plain, keeps values.
using UnityEngine;

namespace ThirdPersonEngineController
{
    // The type of ThirdPersonEngine.InputController; its real name is not in the game's code.
    public class InputController
    {
        public Vector3 RelativeInput { get; set; }
    }

    public class ThirdPersonEngine : MonoBehaviour
    {
        public bool isGrounded { get; set; }
        public InputController InputController { get; set; } = new InputController();
        public Locomotion CurrentAbility { get; private set; }

        public void OnEnterNewAbility(Locomotion locomotion) => CurrentAbility = locomotion;
    }

    public class Locomotion : MonoBehaviour { }

    public class JumpAbility : MonoBehaviour
    {
        public float jumpPower;
    }

    public class tpPlayerInput : MonoBehaviour { }
}
