/*
 * Drives one swallow's behaviour on top of the BirdController base: setup places it at a random
 * height and rolls its flight parameters, Fly steers it toward random points for a few seconds and
 * sometimes spawns and chases a butterfly, and the flight ends in FlyAway or, one time in ten, in
 * FlyToLanding. FlyToLanding books a ground or branch spot through birdFactory and frees the old
 * one. FlyAway frees the current booking and destroys the bird once it leaves the camera view.
 * Each coroutine steers by writing targetPos and moveDir, and LateUpdate reads targetPos to bank
 * the root bone.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The constructor sets flySpeed to 7, which Fly and FlyAway use as forward speed.
/// </summary>
public class Hirundo_rustica : BirdController
{
	public GameObject rootBone;

	private int flySpeed;
	private bool gliding;
	private bool firstFly;
	/// <summary>
	/// Used as the Lerp rate multiplier for steering, not as a distance; a higher value turns
	/// faster.
	/// </summary>
	private float turnRadius;
	/// <summary>
	/// Distance to targetPos at which Fly picks a new target or checks for the butterfly catch.
	/// </summary>
	private float turnDist;
	/// <summary>
	/// Seconds of flight after which Fly ends in FlyAway; extInit sets it equal to the first
	/// turnRadius, so 4 to 6 seconds.
	/// </summary>
	private float glideLimit;
	private Vector3 headingPos;
	private Vector3 firstPos;
	private GameObject butterfly;
	private ButterflyController butterflyController;
	private ParticleSystem peckParticle;

	public Hirundo_rustica ()
	{
		this.flySpeed = 7;
	}

	public override void  Start (){
		// The peck particle sits slightly above and ahead of the bird and is parented to it so it
		// follows the bird.
		GameObject PeckObj = (GameObject)GameObject.Instantiate(Resources.Load("Particle/PeckPrefab"), this.transform.position + new Vector3(0.0f, 0.8f, 0.8f), Quaternion.Euler(270.0f, 0.0f, 0.0f));
		PeckObj.transform.parent = this.transform;
		this.peckParticle = (ParticleSystem)PeckObj.GetComponent(typeof(ParticleSystem));
		PeckObj = null;

		this.turnAnim = "Turn"; 

		StartCoroutine (this.init ());
	}

	public override void  extInit (){
		Vector3 tmpV = this.transform.position;
		tmpV.y = UnityEngine.Random.Range (0.5f, 6.0f);
		this.transform.position = tmpV;
		// Saves the spot held when extInit runs so FlyToLanding can head back to it when no
		// reservation replaces it.
		this.firstPos = this.targetPos;
		this.turnRadius = UnityEngine.Random.Range (4.0f, 6.0f);
		this.glideLimit = this.turnRadius;
		this.turnDist = 3.0f;
		// Integer Range(0, 2) gives 0 or 1, so about half of the birds start in the gliding
		// animation.
		if (UnityEngine.Random.Range (0, 2) > 0)
						this.gliding = true;
				this.firstFly = true;
		
	}
	
	public override IEnumerator Fly (){
		// Integer Range(0, 10) gives 0 to 9, so only a roll of 0, one time in ten, lands instead
		// of flying.
		if (UnityEngine.Random.Range(0,10) < 1)
		{
			yield return StartCoroutine(FlyToLanding());
			yield break;
		}
		
		// The first heading mirrors the bird across x = 0 and shortens the distance; from x = 4 it
		// aims at an x between -4 and -2 at the same height.
		headingPos = new Vector3(-(this.transform.position.x)*UnityEngine.Random.Range(0.5f, 1.0f), this.transform.position.y, UnityEngine.Random.Range(-1.0f, 2.0f));
		this.targetPos = headingPos;
		this.actionStatus = "Fly";
		this.isFlying = true;
		this.gameObject.layer = 10;
		this.animation.wrapMode = WrapMode.Loop;
		if(this.gliding)
			this.animation.Play("SpecialAction2");
		else
			this.animation.Play("Flap"); 
		this.gravity = 0;
		float dist = 0.0f;
		float glideCount = 0;
		float glideSwitchTime = UnityEngine.Random.Range(1.0f, 2.0f);
		float ang = 1;
		bool flyingEat = false;

		while (this.isFlying) {
			dropBirdShadow();
			dist = Vector3.Distance(this.targetPos, this.transform.position);
			// A catch needs flyingEat plus a distance below 1; otherwise, once inside turnDist, a
			// new target is chosen.
			if (dist < this.turnDist) {
				this.firstFly = false;

				if(flyingEat){
					if(dist < 1.0f){
						print("#######EAT");
						this.peckParticle.Play();
						UnityEngine.Object.Destroy(this.butterfly);
						this.butterfly = null;
						flyingEat = false;

						this.trophyController.Hirundo_rustica(true);
						yield return StartCoroutine(FlyAway());
						yield break;
					}
				}else{
					if(this.butterfly == null){
						this.turnRadius = UnityEngine.Random.Range (4.0f, 6.0f);
						headingPos = new Vector3(UnityEngine.Random.Range(-7.0f, 7.0f), UnityEngine.Random.Range(0.6f, 4.0f), 
						                         UnityEngine.Random.Range(-1.0f, 2.0f));
						this.targetPos = headingPos;
						// Integer Range(0, 30) below 3 gives a 10% chance per new waypoint to
						// spawn a butterfly, only while none exists.
						if(UnityEngine.Random.Range(0, 30) < 3)
							SpawnBatterfly ();
					}else{
						this.turnRadius = 10;
						// The target is a point 1.5 units ahead of the butterfly along its
						// forward vector. A turn rate of 10 makes the bird swing toward it
						// sharply.
						this.targetPos = this.butterfly.transform.position + this.butterfly.transform.forward * 1.5f;
						print(this.targetPos);
						flyingEat = true;
					}
					SwitchGlide ();
				}
			}

			glideCount += Time.deltaTime;
			// Flight is capped by time: once glideLimit seconds pass without a catch, the gliding
			// flag flips and the bird flies away.
			if(glideCount > glideLimit) {
				this.gliding = !this.gliding;
				yield return StartCoroutine(FlyAway());
				yield break;
			}
			if(glideCount > glideSwitchTime) {
				SwitchGlide ();
				// The next switch time grows by the elapsed total; with a start of 1.5, a switch
				// at 1.52 moves it to 3.02, then a switch at 3.03 moves it to 6.05.
				glideSwitchTime += glideCount;
			}


			// Recomputed every frame from the current facing so the bird moves along its new
			// heading after each rotation step.
			this.moveDir = transform.TransformDirection(Vector3.forward * this.flySpeed);

			//go to the target point
			this.controller.transform.localRotation = Quaternion.Lerp(this.transform.localRotation, Quaternion.LookRotation(this.targetPos - this.transform.position), Time.deltaTime * this.turnRadius);
			yield return null;
		}

		// The loop runs while isFlying is true and this method never clears it, so reaching this
		// wait depends on other code.
		yield return new WaitForSeconds(0.3f);

		if(!this.status.getShaked())
			yield return StartCoroutine(Turn());
		yield return null;		
	}

	public override void LateUpdate (){
			// A bird shown in the bird book is posed once on the first Idle frame, then its
			// controller and shadow are destroyed so it stays still.
			if (this.gameObject.tag == "BirdBookBird") {
				this.gameObject.layer = 16;
				this.transform.localPosition = this.status.birdBookPos;
				this.gameObject.animation["Idle"].time = 1;
				this.gameObject.animation.wrapMode = WrapMode.Once;
				this.gameObject.animation.Play ("Idle");
				Destroy(this);
				Destroy(this.dropShadow);

			} else if (this.actionStatus == "Fly" || this.actionStatus == "FlyAway") {
				Transform rotateBone = this.rootBone.transform;

				// Banking is skipped until the first waypoint is reached; afterwards the roll is
				// -5 times AngleDir, so it grows with the distance to the target.
				if (!this.firstFly)
						this.rootBone.transform.localRotation = Quaternion.Euler (rotateBone.localEulerAngles.x, rotateBone.localEulerAngles.y, -5 * AngleDir (rotateBone.forward, this.targetPos - this.transform.position, rotateBone.up));
		}
	}	

	public override float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up){
		// The sign says which side the target lies on; with fwd (0,0,1), up (0,1,0) and a target 4
		// units along +x, this gives 4, a roll of -20 degrees.
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		return Vector3.Dot(perp, up);
	}

	public override void SpawnBatterfly(){
		Vector3 cameraPos = new Vector3(0, 2, 0);
		float x = UnityEngine.Random.Range(0.5f, 1.5f);
		// The integer overload is used here, so y is 0 or 1, not a value in between.
		float y = UnityEngine.Random.Range(0, 2);
		butterfly = (GameObject)GameObject.Instantiate(Resources.Load("Others/ButterflyPrefab"),
		                                                             new Vector3(x, y, 0),
		                                                             Quaternion.identity);
		butterfly.transform.parent = ((GameController)this.gameController.GetComponent(typeof(GameController))).butterflyFolder.transform;
		butterflyController = (ButterflyController)butterfly.GetComponent(typeof(ButterflyController));
		// The butterfly faces and heads toward (0, 2, 0), and Fly aims 1.5 units ahead of it to
		// cut it off.
		butterflyController.transform.LookAt(cameraPos);
		butterflyController.setTargetPos(cameraPos);
	}

	public override void SwitchGlide(){
		if (this.animation.IsPlaying ("Flap"))
			this.animation.Play ("SpecialAction2"); 
		else
			this.animation.Play ("Flap");
	}

	public override void Glide(){
		this.animation.wrapMode = WrapMode.Loop;
	}

	public override IEnumerator FlyToLanding (){
		this.targetPos = this.firstPos;
		this.actionStatus = "FlyToLanding";

		SphereCollider sphereCol = (SphereCollider) this.gameObject.GetComponent(typeof(SphereCollider)) ;
		if (sphereCol)
			Destroy(sphereCol);

		Hashtable table = null;
		// Only a grounded bird looks up a new spot; an airborne one keeps firstPos as its target.
		if (this.controller.isGrounded) {
						table = null;
						if (this.standPos == "Ground") {
								if (!this.isHitBird) {
										//地面から地面
										float groundToGround = UnityEngine.Random.Range (0f, 1f); 
										if (groundToGround < this.status.groundRate)
												yield return StartCoroutine(Walk ());
										else
												table = this.birdFactory.getBranchReservation (-1);
								} else
										table = this.birdFactory.getGroundReservation (this.reserveNum);

								if (table == null)
										yield break;
								else {
										// The old ground booking is freed only after a new spot is
										// confirmed, so a failed lookup keeps the current one.
										this.birdFactory.setGroundReservation (this.reserveNum, false);
										this.reserveNum = (int)table["num"];
										this.targetObj = (GameObject)table["target"];
										this.targetPos = this.targetObj.transform.position;
										this.goBranch = (bool)table["branch"];
								}
						}
				}
				if (this.standPos == "Branch") {
						//枝から枝
						float branchToBranch = UnityEngine.Random.Range (0f, 1f);
						if (branchToBranch < this.status.groundRate)
								table = this.birdFactory.getGroundReservation (-1);
						else
								table = this.birdFactory.getBranchReservation (this.reserveNum);

						if (table == null)
								yield break;
		
						// The branch booking is freed only after a new spot is confirmed, as for
						// the ground case.
						this.birdFactory.setBranchReservation (this.reserveNum, false);
						this.reserveNum = (int)table["num"];
						this.targetObj = (GameObject)table["target"];
						this.targetPos = this.targetObj.transform.position;
						this.goBranch = (bool)table["branch"];
				}
		
				this.isFlying = true;
				this.gameObject.layer = 10;
				this.controller.transform.LookAt (this.targetPos);
				this.animation.wrapMode = WrapMode.Loop;
				this.animation.Play ("Flap");
				this.gravity = 0;
				// The small lift lets the controller leave the ground before flight starts.
				this.controller.transform.position = new Vector3 (this.controller.transform.position.x,
		                                                  this.controller.transform.position.y + 0.05f,
		                                                  this.controller.transform.position.z);
				// Landing flights use a fixed speed of 4, slower than flySpeed.
				this.moveDir = this.transform.TransformDirection (Vector3.forward * 4);


				float dist = 0.0f;
				Vector3 pos = new Vector3 ();
				while (this.isFlying) {
						dropBirdShadow ();
						dist = Vector3.Distance (this.targetPos, this.transform.position);
		
						if (dist <= 1.2f) {
								//着地態勢に入る
								Quaternion newQ = this.transform.localRotation;
								// Zeroing the x and z parts of the rotation levels the bird's
								// pitch and roll before touchdown.
								newQ.x = Quaternion.identity.x;
								newQ.z = Quaternion.identity.z;
								this.controller.transform.localRotation = Quaternion.Lerp (this.transform.localRotation, newQ, Time.deltaTime * 12);
								// Speed falls by twice the frame time as a fraction each frame, so
								// the approach slows gradually.
								this.moveDir -= this.moveDir * Time.deltaTime * 2;

								// If the bird has not moved since the last frame, it is treated as
								// arrived so it cannot stall short of the spot.
								if (pos == this.transform.position)
										dist = 0.29f;
								pos = this.transform.position;

								if (dist <= 0.3f) {
										if (this.goBranch)
												this.standPos = "Branch";
										else
												this.standPos = "Ground";

										this.hitTarget = this.targetObj; 
										yield return StartCoroutine (Landing ());
										// If the controller is not grounded after Landing,
										// isFlying stays true and the approach loop keeps running.
										if (this.controller.isGrounded) {
												this.isFlying = false;
												this.moveDir = Vector3.zero;
												if (this.isHitBird) {
														this.isHitBird = false;
														yield break;
												}
												yield return new WaitForSeconds (0.3f);
										}
								} else
										this.Glide ();
						}
						yield return null;
				}
		
				yield return new WaitForSeconds(0.3f);
				
				if(!this.status.getShaked())
						yield return StartCoroutine(Turn());
				
				yield return null;
		}


		public override IEnumerator Walk (){
				yield break;
		}

		public override IEnumerator FlyAway (){
				this.actionStatus = "FlyAway";

				// Frees whichever booking matches the current stand position, since the bird is
				// leaving it for good.
				if (this.standPos == "Ground")
						this.birdFactory.setGroundReservation (this.reserveNum, false);
				else
						this.birdFactory.setBranchReservation (this.reserveNum, false);

				if (this.animation.isPlaying)
						this.animation.Stop ();

				this.isFlying = true;
				this.gameObject.layer = 13;
				bool emergency = this.status.getShaked ();
				GameController gc = (GameController)this.gameController.GetComponent (typeof(GameController));
		
				bool samePos = false;
				this.targetPos = this.status.getSpawnPoint ();
				// Doubling x pushes the exit point further outward than the spawn point, and the
				// height is raised 3 above the bird.
				this.targetPos.x = this.targetPos.x * 2;
				this.targetPos.y = this.transform.position.y + 3;
		
				bool curve = true;
				this.standPos = "FlyAway";
		
				// Unity's null check on the component makes this loop end once the object is
				// destroyed below.
				while (this) {
						this.dropBirdShadow ();
			
						// Because Fly flips gliding before calling FlyAway, the exit animation is
						// the opposite of the gliding state in effect when the flight began.
						if (!this.gliding)
								this.animation.Play ("SpecialAction"); 
						else
								this.animation.Play ("Flap"); 
			
						this.moveDir = transform.TransformDirection (Vector3.forward * flySpeed);
			
			
						//曲がり具合の調整
						if (curve)
								this.controller.transform.localRotation = Quaternion.Lerp (
				this.transform.localRotation, 
				Quaternion.LookRotation (this.targetPos - this.transform.position), 
				Time.deltaTime * 5
			);
			
						// 外に出たかをチェック
				Vector3 view_pos = Camera.main.WorldToViewportPoint (this.transform.position);
						// Viewport x runs 0 to 1 across the screen, so the bird is removed only
						// after it is 20% of the view width beyond either edge.
						if (view_pos.x < -0.2 || view_pos.x > 1.2) {
								this.birdFactory.setBirdsList (this.gameObject);
								Destroy (this.dropShadow);
								this.viewController.updateBirdNameList(this.status.getBirdIndex());
								this.status.deleteExc();
								Destroy (this.gameObject);
						}
			
			yield return null;			
		}
		yield return null;
	}
}
