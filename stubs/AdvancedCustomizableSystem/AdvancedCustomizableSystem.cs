// Stand-in for the "Advanced People Pack" character customization asset: plain, keeps values.
using System.Collections.Generic;
using UnityEngine;

namespace AdvancedCustomizableSystem
{
    public enum FaceShapeType { Eye_Close }

    // The saved look of a character; its contents belong to the asset.
    [System.Serializable]
    public class CharacterCustomizationSetup { }

    public class CharacterCustomization : MonoBehaviour
    {
        CharacterCustomizationSetup setup = new CharacterCustomizationSetup();

        public float MouthOpen { get; private set; }
        public Dictionary<FaceShapeType, float> FaceShapes { get; } = new Dictionary<FaceShapeType, float>();
        public string SavedPath { get; private set; }

        public CharacterCustomizationSetup GetSetup() => setup;
        public void SetCharacterSetup(CharacterCustomizationSetup youSetup) => setup = youSetup;
        public void SetMouthOpen(float value) => MouthOpen = value;
        public void SetFaceShape(FaceShapeType type, float weight) => FaceShapes[type] = weight;
        // The game's copy of the asset keeps the look in the game's save file, under the key that
        // YouManager reads back ("" = that default file).
        public void SaveToFile(string path)
        {
            SavedPath = path;
            ES3.Save("CharacterCustom", setup, string.IsNullOrEmpty(path) ? ES3.DefaultFilePath : path);
        }

        // Meshes, materials and blend shapes are rendering: these do nothing.
        public void Setup() { }
        public void ResetAll() { }
        public void ResetSkin() { }
        public void Randomize(bool isFemale) { }
    }
}
