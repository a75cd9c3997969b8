/*
 * Sets the object's Y scale once at Start to the screen height minus 150, so a height of 800 gives
 * 650.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class WidgetResize : UnityEngine.MonoBehaviour
{
	public virtual void Start()
	{
		Vector3 localScale = this.transform.localScale;
		localScale.y = Screen.height - 150;
		this.transform.localScale = localScale;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
