/*
 * Moves a bird toward targetPos from a random height and then out of view. Fly steers it for about
 * four seconds on its first flight, then toggles gliding and hands over to FlyAway. FlyAway
 * releases the factory reservation, steers toward a point based on the spawn point and destroys
 * the bird once it leaves the view sideways.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class __Hirundo_rustica : BirdController{

	bool gliding;
	bool firstFly;
	float turnRadius;
	float turnTimes;
	
	public override void Start () {
		turnAnim = "Turn";
		StartCoroutine(init());
	}

	public override void extInit(){
		float h = Random.Range(0.5f,6.0f);
		Vector3 pos = transform.position;
		pos.y = h;
		transform.position = pos;

		targetPos.z = Random.Range(-1.0f,2.0f);
		if(standPos == "Ground") targetPos.y = 0.6f;
		// turnRadius is the steering Lerp rate in Fly, and turnTimes is the distance to targetPos
		// below which the wing animation switches.
		turnRadius = Random.Range (1.0f,2.5f);
		turnTimes = Random.Range (3.0f, 5.0f);

		if(Random.Range(0,2) > 0)gliding = true;
		firstFly = true;
	}

	public override IEnumerator Behave(){
		// A bird older than lifeRnd seconds since lifeTime runs FlyAway before Fly.
		if(Time.timeSinceLevelLoad - lifeTime > lifeRnd) yield return StartCoroutine(FlyAway());
		yield return StartCoroutine(Fly());
	}

	public override IEnumerator Fly(){
		actionStatus = "Fly";
		isFlying = true;

		gameObject.layer = 10;
		if (!firstFly) { 
						controller.transform.LookAt (targetPos);
				}
		animation.wrapMode =  WrapMode.Loop;

		if (gliding) {
			animation.Play ("SpecialAction");
		} else {
			animation.Play("Flap");
		}




		gravity = 0;
		float dist = 0;
		float glideCount = 0;
		while(isFlying){
			dropBirdShadow();


			dist = Vector3.Distance (targetPos, transform.position);
			if(firstFly){
				if(dist < turnTimes){
					 if (gliding) {
						if (!animation.IsPlaying ("Flap"))
							animation.Play ("Flap");
					}
					else{
							if (animation.IsPlaying ("Flap"))
							animation.Play ("SpecialAction2");
					}
				}
				glideCount += Time.deltaTime;
				// Time adds up per frame, so at 60 fps about 240 frames of first flight pass
				// before the bird leaves.
				if(glideCount > 4.0f){
					firstFly = false;
					gliding = !gliding;
					yield return StartCoroutine(FlyAway());
					yield break;
				}
				moveDir = transform.TransformDirection(Vector3.forward * 7);
				controller.transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.LookRotation(targetPos - transform.position), Time.deltaTime * turnRadius);
				yield return null;
			}else
			{
				// After the first flight this branch only waits a frame, so the loop yields until
				// isFlying becomes false.
				yield return null;
			}
		}

		yield return new WaitForSeconds(0.3f);
		if(!status.getShaked())	yield return StartCoroutine(Turn());
		
		yield return null;
	}

	public override IEnumerator FlyAway(){
		actionStatus = "FlyAway";
		if(standPos == "Ground") birdFactory.setGroundReservation(reserveNum,false);
		else birdFactory.setBranchReservation(reserveNum,false);

		
		if(animation.isPlaying)	animation.Stop();
		
		isFlying = true;
		gameObject.layer = 13;
		bool emergency = status.getShaked();
		GameController gc = (GameController) gameController.GetComponent (typeof(GameController));

		bool samePos = false;

		targetPos = status.getSpawnPoint();
		// A spawn x of 4 becomes 8, pushing the exit point further sideways.
		targetPos.x = targetPos.x * 2;
		targetPos.y = transform.position.y + 3;
		bool curve = true;
		standPos = "FlyAway";

		while(this){
			dropBirdShadow();
			
			if(!gliding) animation.Play ("SpecialAction");
			else animation.Play("Flap");
			
			
			moveDir = transform.TransformDirection(Vector3.forward * 7);
			if(curve) controller.transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.LookRotation(targetPos - transform.position), Time.deltaTime  * 5);

			//判定部分
			Vector3 view_pos = Camera.main.WorldToViewportPoint (transform.position);
			
			//画面外に出たら消える
			if(view_pos.x < -0.2f || view_pos.x > 1.2f){
				birdFactory.setBirdsList(gameObject);
				Destroy(dropShadow);
				viewController.updateBirdNameList(status.getBirdIndex());
				status.deleteExc();
				Destroy(this.gameObject);
			}
			
			yield return null;
		}
		yield return null;
	}
}
