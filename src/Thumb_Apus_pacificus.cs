/*
 * Thumbnail bird that caches its child skinned mesh at init, applies the idle blend weights, and
 * then repeats the inherited Idle coroutine forever.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Thumb_Apus_pacificus : BirdThumbController {
	private SkinnedMeshRenderer skin;
	
	public override void extInit () {
		skin = this.transform.GetComponentInChildren<SkinnedMeshRenderer> ();
		
		ShapeToIdle ();
	}
	
	public override void ShapeToIdle () {
		skin.SetBlendShapeWeight(0,0);
		skin.SetBlendShapeWeight(1,100);
	}
	
	
	public override IEnumerator Action () {
		while(true) yield return StartCoroutine( Idle () );
	}
	
}
