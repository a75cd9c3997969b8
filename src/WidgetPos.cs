/*
 * Places a widget once at Start by anchoring it to a screen edge or to the centre, using its own
 * size plus an offset. The size comes from the inspector or, when both scales are 0, from a child
 * named Background. Horizontal anchoring treats the screen as at most 480 wide, while vertical
 * anchoring uses the full screen height. Any anchor value outside the named ones behaves like the
 * centre and uses the offset alone.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class WidgetPos : UnityEngine.MonoBehaviour
{
	public float xScale;

	public float yScale;

	public float xOffset;

	public float yOffset;

	public HorizontalPos horizontalPos;

	public VerticalPos verticalPos;

	private float sWidth;

	public WidgetPos()
	{
		horizontalPos = HorizontalPos.Center;
		verticalPos = VerticalPos.Middle;
	}

	public virtual void Start()
	{
		// Only when both scales are 0 is the size read from Background's scale.
		if (xScale == 0f && yScale == 0f)
		{
			UnityEngine.Transform background = this.transform.FindChild("Background");
			xScale = background.localScale.x;
			yScale = background.localScale.y;
		}
		// The width used for anchoring is the screen width capped at 480.
		if (Screen.width <= 480)
		{
			sWidth = Screen.width;
		}
		else
		{
			sWidth = 480f;
		}
		if (horizontalPos == HorizontalPos.Left)
		{
			Vector3 localPosition = this.transform.localPosition;
			// Left edge plus half the widget: a screen 800 wide caps to 480, so with xScale 100
			// the result is -240 + 50 = -190, plus xOffset.
			localPosition.x = -sWidth * 0.5f + xScale * 0.5f + xOffset;
			this.transform.localPosition = localPosition;
		}
		else if (horizontalPos == HorizontalPos.Center)
		{
			Vector3 localPosition = this.transform.localPosition;
			localPosition.x = xOffset;
			this.transform.localPosition = localPosition;
		}
		else if (horizontalPos == HorizontalPos.Right)
		{
			Vector3 localPosition = this.transform.localPosition;
			localPosition.x = sWidth * 0.5f - xScale * 0.5f + xOffset;
			this.transform.localPosition = localPosition;
		}
		else
		{
			Vector3 localPosition = this.transform.localPosition;
			localPosition.x = xOffset;
			this.transform.localPosition = localPosition;
		}
		if (verticalPos == VerticalPos.Top)
		{
			Vector3 localPosition = this.transform.localPosition;
			// Top edge minus half the widget: height 320 with yScale 40 gives 160 - 20 = 140, plus
			// yOffset.
			localPosition.y = Screen.height * 0.5f - yScale * 0.5f + yOffset;
			this.transform.localPosition = localPosition;
		}
		else if (verticalPos == VerticalPos.Middle)
		{
			Vector3 localPosition = this.transform.localPosition;
			localPosition.y = yOffset;
			this.transform.localPosition = localPosition;
		}
		else if (verticalPos == VerticalPos.Bottom)
		{
			Vector3 localPosition = this.transform.localPosition;
			localPosition.y = -Screen.height * 0.5f + yScale * 0.5f + yOffset;
			this.transform.localPosition = localPosition;
		}
		else
		{
			Vector3 localPosition = this.transform.localPosition;
			localPosition.y = yOffset;
			this.transform.localPosition = localPosition;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
