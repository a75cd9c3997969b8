/*
 * Opens a fixed help page URL when OnLinkButton1 is invoked; all the other methods are empty.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class OnHelpController : MonoBehaviour
{
    public OnHelpController()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void OnLinkButton1()
    {
        Application.OpenURL("http://helppage.example/index.htm");
    }

    public virtual void Main()
    {
    }
}
