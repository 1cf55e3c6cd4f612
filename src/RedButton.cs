/*
 * Shows onSprite while pressed and offSprite once released, using the pressed state passed to
 * OnPress.
 */
using UnityEngine;

public class RedButton : MonoBehaviour {

    public Sprite offSprite;
    public Sprite onSprite;

    public SpriteRenderer spriteRenderer;

    public void OnPress(bool _isDown)
    {
        spriteRenderer.sprite = _isDown ? onSprite : offSprite;
    }
}
