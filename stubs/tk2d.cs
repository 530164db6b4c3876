// Stand-in for 2D Toolkit (tk2d), a Unity sprite and UI package that can't be had here: the sprite,
// text and UI item members that the scripts use. Nothing is drawn.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	/// <summary>The name of the sprite it shows.</summary>
	public string spriteName;
	public Vector3 scale = Vector3.one;
	public Color color = new Color(1f, 1f, 1f);

	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action<tk2dUIItem> OnClickUIItem;

	/// <summary>The click that 2D Toolkit's UI manager would deliver: it fires OnClickUIItem.</summary>
	public void SimulateClick()
	{
		if (OnClickUIItem != null) OnClickUIItem(this);
	}
}
