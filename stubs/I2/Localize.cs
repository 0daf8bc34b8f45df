// Stand-in for I2 Localization's Localize component: only the translation being applied, which callbacks may rewrite.
using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public static string MainTranslation;
    }
}
