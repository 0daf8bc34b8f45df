/*
 * Filters UI raycasts so a click on this Image counts only where the sprite pixel under the
 * pointer has alpha above 0.1. Start caches the Image and probes the texture with GetPixels32,
 * logging an error if it is null or the read throws. IsRaycastLocationValid, called by the UI
 * raycaster, maps the screen point into the rect, then into sprite pixels, then into texture UVs,
 * and samples bilinearly.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter {
  protected Image _image;

  /// <summary>
  /// finding image and check if it contain a readable texture.
  /// </summary>
  public void Start() {
    _image = this.GetComponent<Image>();
    Texture2D imageTexture = _image.sprite.texture;
    bool textureInvalid = false;

    // check if texture readable.
    if (imageTexture != null) {
      try {
        imageTexture.GetPixels32();
      } catch (UnityException e) {
        Debug.LogError(e.Message);
        textureInvalid = true;
      }
    } else {
      textureInvalid = true;
    }

    if (textureInvalid) {
      Debug.LogError("This script need an Image with a readbale Texture2D to work.");
    }
  }

  /// <summary>
  /// check if player tap on readable pixel.
  /// </summary>
  public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {
    Vector2 localPositionInRect;
    RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform, sp, eventCamera, out localPositionInRect);
    Vector2 rectPivot = _image.rectTransform.pivot;
    // The local point is relative to the pivot, so adding the pivot gives 0..1 across the rect:
    // pivot 0.5, width 200, local x 50 gives 0.5 + 0.25 = 0.75.
    Vector2 normalisedPosition = new Vector2(rectPivot.x + localPositionInRect.x / _image.rectTransform.rect.width, rectPivot.y + localPositionInRect.y / _image.rectTransform.rect.height);
    // Maps into the sprite's sub-rectangle of its texture: sprite x 100, width 64, normalized 0.75
    // gives pixel 148.
    Vector2 texturePosition = new Vector2(_image.sprite.rect.x + normalisedPosition.x * _image.sprite.rect.width, _image.sprite.rect.y + normalisedPosition.y * _image.sprite.rect.height);
    // Pixels to UV: 148 on a 256-wide texture gives about 0.578.
    texturePosition.x /= _image.sprite.texture.width;
    texturePosition.y /= _image.sprite.texture.height;

    return _image.sprite.texture.GetPixelBilinear(texturePosition.x, texturePosition.y).a > 0.1f;
  }
}
