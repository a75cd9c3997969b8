/*
 * On start, moves this object under the parent of the scene object named "HUDPanel" and sets its
 * scale to 20 by 28.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class IconExcStatus : MonoBehaviour
{
    public Transform uiAnchor;

    public float screen;

    public IconExcStatus()
    {
    }

    public virtual void Start()
    {
        uiAnchor = GameObject.Find("HUDPanel").transform.parent;
        base.transform.parent = uiAnchor;
        base.transform.localScale = new Vector3(20f, 28f, 1f);
        // Integer division: a screen 1081 pixels wide gives 540, not 540.5.
        screen = Screen.width / 2;
    }

    public virtual void Main()
    {
    }
}
