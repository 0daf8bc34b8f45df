// Stand-in for Malbers Animations' InputRow (one key binding): reads its key through the Input stand-in.
using UnityEngine;

namespace MalbersAnimations
{
    [System.Serializable]
    public class InputRow
    {
        public KeyCode key;

        public InputRow(KeyCode key)
        {
            this.key = key;
        }

        /// <summary>True on the frame the key goes down.</summary>
        public bool GetInput => Input.GetKeyDown(key);
    }
}
