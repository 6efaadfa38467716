using UnityEngine;

/// <summary>
/// While enabled, raises (FadingIn) or lowers (FadingOut) the sprite's alpha by 0.03 per frame,
/// stopping at 1 or 0.
/// </summary>
public class FadeOut : MonoBehaviour {

	public bool FadingIn;
	public bool FadingOut;

	void Update () {
		tk2dSprite sprite = GetComponent<tk2dSprite> ();
		if (FadingIn)
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, Mathf.Clamp (sprite.color.a + 0.03f, 0, 1));
		if (FadingOut)
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, Mathf.Clamp (sprite.color.a - 0.03f, 0, 1));
	}
}
