/*
 * Toggles game time between paused and normal speed each time a bird is captured.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class BirdTouch : MonoBehaviour {

    public BirdTouch() {
    }
	
    public virtual void Start () {
    }
	
    public virtual void Update () {
    }

    public virtual void Capture (InventoryBird type) {
        // Any scale other than exactly 1, including 0.5, resumes at normal speed.
        if (Time.timeScale == 1) {
            Time.timeScale = 0f;
        } else {
            Time.timeScale = 1f;
        }
    }
    public virtual void Main () {
    }
}
