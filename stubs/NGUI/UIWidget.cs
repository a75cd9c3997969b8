// Stand-in for NGUI 2.x UIWidget, UILabel, UISprite: widgets hold their state; nothing is drawn.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}
