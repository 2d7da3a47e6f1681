// Stand-in for 2D Toolkit (tk2d): plain components that hold what the game's scripts set. Not tk2d's code.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1f;
}

public class tk2dSprite : MonoBehaviour
{
	public int SortingOrder;
	public Color color = Color.white;
	public Vector3 scale = new Vector3(1, 1, 1);
}

public class tk2dButton : MonoBehaviour
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}
