// Stand-ins for the 2D Toolkit (tk2d) classes the scripts use. Drawing is not done; each keeps the
// state the scripts set. A tk2dButton's press is the host's call of the method it names.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public int SortingOrder;

	/// The name last given to SetSprite.
	public string SpriteName { get; private set; }

	public void SetSprite(string name) { SpriteName = name; }
}

public class tk2dButton : MonoBehaviour
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
}

/// The camera's zoom: 1 is normal, larger is zoomed in.
public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
}
