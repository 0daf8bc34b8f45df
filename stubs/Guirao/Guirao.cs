// Stand-in for the "Ultimate Text Damage" asset (floating damage numbers): plain, keeps values.
using System.Globalization;
using UnityEngine;

namespace Guirao.UltimateTextDamage
{
    public class UltimateTextDamageManager : MonoBehaviour
    {
        public string LastText { get; private set; }
        public Transform LastTarget { get; private set; }

        // The floating text is rendering: the call is recorded.
        public void Add(string text, Transform transform)
        {
            LastText = text;
            LastTarget = transform;
        }
    }

    public static class NumberHelper
    {
        public static string ToStringScientific(float value) => value.ToString(CultureInfo.InvariantCulture);
    }
}
