/*
 * A MonoBehaviour without behaviour: its constructor, Start, Update and Main are all empty.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ScrollButton : MonoBehaviour
{
    public ScrollButton()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
