// Stand-in for the minimap asset's item and inspector attribute: no map is drawn; the item keeps its shown icon.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
	public Sprite Icon;

	public Color IconColor;

	public float Size;

	public Sprite ShownIcon;

	public Color ShownColor;

	public void DestroyItem(bool destroyGo)
	{
		ShownIcon = null;
		if (destroyGo)
		{
			Destroy(gameObject);
		}
	}

	public void CreateIcon()
	{
		ShownIcon = Icon;
		ShownColor = IconColor;
	}
}

public class SeparatorAttribute(string title) : System.Attribute;
