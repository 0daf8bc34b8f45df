/*
 * Maps the color type chosen in the Inspector to a hex string, parses it with ColorUtility and
 * applies the result to any Image and ProceduralImage on the same object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;
public class ImageColorChanger : MonoBehaviour
{
    Dictionary<ColorType, string> ColorDictionary = new Dictionary<ColorType, string>()
    {
        {ColorType.Red,   "#DF524C" },
        {ColorType.Green, "#92C751" },
        {ColorType.Blue,  "#5599EA" },
    };

    [SerializeField] ColorType colorType;
    public void OnChangedColor()
    {
        print("OnChangedColor");
        // All three enum values have entries, so the lookup does not throw.
        string htmlColor = ColorDictionary[colorType];
        Color color = new Color();
        // If parsing fails, only a message is printed and the colors stay as they are.
        if (ColorUtility.TryParseHtmlString(htmlColor, out color)){
            print("できた");
            Image imageCom = GetComponent<Image>();
            if (imageCom)
            {
                imageCom.color = color;
            }
            ProceduralImage procedureImageCom = GetComponent<ProceduralImage>();
            if (procedureImageCom)
            {
                procedureImageCom .color = color;
                return;
            }
        }
        else
        {
            print("できなかった");
        }
    }
    enum ColorType
    {
        Red,
        Green,
        Blue
    }
}
