// Stand-in for NGUI 2.x UIButton and UIButtonMessage: a click (the host sends OnClick) is passed on by name.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color disabledColor;
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName = "OnClick";

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject);
	}
}
