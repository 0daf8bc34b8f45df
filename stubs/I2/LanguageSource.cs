// Stand-in for I2 Localization's LanguageSource component: the Google-sheet import is a network call and does nothing.
using UnityEngine;

namespace I2.Loc
{
    public class LanguageSource : MonoBehaviour
    {
        public void Import_Google(bool forceUpdate) { }
    }
}
