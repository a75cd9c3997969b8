using UnityEngine;
using System.Collections;

/// <summary>
/// The tutorial sparrow's controller. TutorialController puts it on the sparrow in place of the
/// species controller, right after instantiating it at its spawn point; the bird holds no perch
/// then, so init reserves one as for any bird. Once landed it stays and sings, with no time limit,
/// until it is shaken; then it flies away and is destroyed like any bird (shakeExp waits for that).
/// </summary>
public class TutorialBirdController : BirdController {

	public override IEnumerator Behave () {
		if (status.getShaked()) {
			yield return StartCoroutine(FlyAway());
			yield break;
		}
		actionStatus = "Idle";
		yield return StartCoroutine(Tweet());
		yield return StartCoroutine(idle(Random.Range(1f, 2f)));
	}

	// The name list holds the tutorial's own array, which still lists the bird until it is really
	// gone, so the list is updated once more a frame later (from the ViewController, which
	// outlives the bird).
	protected override void leaveStage () {
		ViewController vc = viewController;
		int index = status.getBirdIndex();
		base.leaveStage();
		if (vc) vc.StartCoroutine(updateNameListLater(vc, index));
	}

	static IEnumerator updateNameListLater (ViewController vc, int index) {
		yield return null;
		if (vc) vc.updateBirdNameList(index);
	}
}
