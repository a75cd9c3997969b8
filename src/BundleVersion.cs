/*
 * Unity component holding a public version string; its lifecycle methods are empty.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class BundleVersion : UnityEngine.MonoBehaviour
{
	public string version;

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
