/*
 * Drives one flying bird. Start attaches splash and sleep particle children, and extInit
 * randomizes height, turn rate and glide mode. Behave then runs Fly, or FlyAway once the lifetime
 * is up; Fly steers the controller through random waypoints until a timer hands over to FlyAway. A
 * drink counter shared by Fly and LateUpdate sends some flights through three fixed waypoints with
 * a splash, and a rare roll starts FlyInSleep instead. Both exit coroutines fly sideways until the
 * bird is well off screen, then deregister it and destroy the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Apus_pacificus : BirdController {
	public GameObject rootBone;
	public SkinnedMeshRenderer skin;
	private int flySpeed = 8;
	private bool gliding;
	private bool firstFly;
	private float turnRadius;
	private float turnDist;
	private float glideLimit;
	private Vector3 headingPos;
	private Vector3 firstPos;
	private ParticleSystem splashParticle;
	/// <summary>
	/// Drinking-pass stage: 0 is normal flight, 1 to 3 pick the fixed drinking waypoints in order,
	/// and 4 returns to 0 at the next waypoint; LateUpdate stops banking from stage 2 on.
	/// </summary>
	private int drink;
	private ParticleSystem sleepParticle;
	public override void Start () {
		skin = this.transform.GetComponentInChildren<SkinnedMeshRenderer> ();
		
		GameObject splashEffect = Instantiate( 
			Resources.Load ("Particle/SplashPrefab"),
			this.transform.position + new Vector3 (0,0,0.3f),
			Quaternion.Euler(0,-180,0)) as GameObject;
		// Parenting keeps the effect at its offset while the bird moves.
		splashEffect.transform.parent = this.transform;
		splashParticle = splashEffect.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
		
		
		
		GameObject sleepEffect = Instantiate( 
			Resources.Load ("Particle/SleepPrefab"),
			this.transform.position + new Vector3 (0,1,0.4f),
			Quaternion.Euler(-90,0,0)) as GameObject;
		sleepEffect.transform.parent = this.transform;
		sleepParticle = sleepEffect.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
		
		turnAnim = "Turn";
		
		StartCoroutine( init() );
	}
	
	public override void extInit () {
		float height = Random.Range (0.5f, 6.0f);
		transform.position = new Vector3(transform.position.x, height, transform.position.z);
		
		firstPos = targetPos;
		turnRadius = Random.Range (4f, 6f);
		// Seconds of flight, 4 to 6, before Fly hands over to FlyAway; it is tied to the first
		// turn rate.
		glideLimit = turnRadius;
		turnDist = 2f;
		// Random.Range with ints excludes the upper bound, so this is a 50% chance.
		if( Random.Range(0,2) > 0 ) gliding = true;
		// firstFly suppresses the LateUpdate banking until the first waypoint is reached.
		firstFly = true;
	}
	
	public override void ShapeToFly () {
		skin.SetBlendShapeWeight(0,100);
		skin.SetBlendShapeWeight(1,0);
		
	}
	
	public override void ShapeToIdle () {
		skin.SetBlendShapeWeight(0,0);
		skin.SetBlendShapeWeight(1,100);
	}
	
	
	public override IEnumerator Behave (){
		// FlyAway loops until the object is destroyed, so Fly runs here only when the lifetime has
		// not expired.
		if (Time.timeSinceLevelLoad - lifeTime > lifeRnd) {
			yield return StartCoroutine ( FlyAway() );
		}

		yield return StartCoroutine( Fly() );
	}
	
	public override IEnumerator Fly () {
		ShapeToFly ();
		//ヘディング設定
		headingPos = new Vector3 (-transform.position.x *Random.Range(0.5f, 1f), transform.position.y, Random.Range (-1f, 2f));
		targetPos = headingPos;
		actionStatus = "Fly";
		
		isFlying = true;
		this.gameObject.layer = 10;
		
		animation.wrapMode = WrapMode.Loop;
		if( gliding ) animation.Play ("SpecialAction"); else animation.Play ("Flap");
		
		gravity = 0;
		float dist = 0;
		
		float glideCount = 0f;
		
		float glideSwitchTime = Random.Range(1f, 2f);
		float ang = 1;
		
		while( isFlying ) {
			dropBirdShadow ();
			dist = Vector3.Distance (targetPos, transform.position);
			// Coming within turnDist (2) of the target picks the next waypoint by drink stage.
			if ( dist < turnDist ) {
				firstFly = false;
				SwitchGlide();
				
				// Values 0 and 1 (2 in 50) start a drinking pass, and 2 (1 in 50) starts
				// FlyInSleep, which never returns here.
				int actRnd = Random.Range(0,50);
				
				if( drink == 0 ) {
					turnRadius = Random.Range (4f, 6f);
					headingPos = new Vector3 (Random.Range (-7f, 7f), Random.Range (0.6f, 4f), Random.Range (-1f, 2f));
					
					if( actRnd < 2 ) drink = 1;
					else if( actRnd < 3 ) {
						yield return StartCoroutine ( FlyInSleep() );
						yield break;
					}
				} else if( drink == 1 ) {
					// A turn rate of 10 makes the drinking legs steer harder than the 4 to 6 of
					// normal flight.
					turnRadius = 10f;
					headingPos = new Vector3 (-8f, 0.5f, 4.5f);
					
					drink = 2;
				} else if( drink == 2 ) {
					turnRadius = 10f;
					headingPos = new Vector3 (0.5f, 0, 4.5f);
					// Root bone roll is cleared here because LateUpdate stops banking from stage 2
					// on.
					rootBone.transform.localRotation = Quaternion.identity;
					
					drink = 3;
				} else if( drink == 3 ) {
					animation.CrossFade ("Drink", 0.1f);
					splashParticle.gameObject.SetActive(true);
					splashParticle.Play();
					
					turnRadius = 10f;
					headingPos = new Vector3 (8f, 0, 4.5f);
					
					drink = 4;
					rootBone.transform.rotation = Quaternion.identity;
				} else {
					drink = 0;
				}
				
				targetPos = headingPos;
			}
			
			//飛び終わり
			glideCount += Time.deltaTime;
			// The timeout is checked only at stage 0, so a drinking pass is never cut short.
			// Flipping gliding makes FlyAway, which plays SpecialAction when gliding is false,
			// keep the clip this flight started with.
			if ( glideCount > glideLimit && drink == 0 ) {
				firstFly = false;
				
				gliding = !gliding;
				yield return StartCoroutine ( FlyAway() );
				yield break;
			}
			if( glideCount > glideSwitchTime ){
				SwitchGlide ();
				
				glideSwitchTime += glideCount;
			}
			
			
			moveDir = this.transform.TransformDirection (Vector3.forward * flySpeed);
			// The Lerp factor grows with turnRadius, so a larger value turns faster, not wider.
			controller.transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.LookRotation (targetPos - transform.position), Time.deltaTime * turnRadius);
			
			yield return null;
		}//飛び終わり
		
		// Reached only once isFlying becomes false; unless the bird was shaken, it then plays
		// Turn.
		yield return new WaitForSeconds (0.3f);
		
		
		if( !status.getShaked() ) yield return StartCoroutine( Turn () );
		yield return null;
	}
	
	public override void LateUpdate(){
		
		// A bird tagged for the bird book is frozen in its idle pose at birdBookPos. This
		// component and its shadow are then destroyed, so the branch runs once.
		if( this.gameObject.tag == "BirdBookBird" ) {
			this.gameObject.layer = 16;
			this.transform.localPosition= status.birdBookPos;
			this.gameObject.animation["Idle"].time = 1.0f;
			this.gameObject.animation.wrapMode = WrapMode.Once;
			this.gameObject.animation.Play ("Idle");
			skin.SetBlendShapeWeight (0, 0);
			skin.SetBlendShapeWeight (1, 100);
			skin.SetBlendShapeWeight (2, 0);
			Destroy (this);
			Destroy (dropShadow);
		} else if( actionStatus == "Fly" || actionStatus == "FlyAway" ) {
			Transform rootTrans = rootBone.transform;
			// Rolls the root bone by -7 times AngleDir, but only after the first waypoint and
			// outside drinking stages 2 to 4.
			if( !firstFly && drink < 2 ) rootBone.transform.localRotation = Quaternion.Euler (rootTrans.localEulerAngles.x, rootTrans.localEulerAngles.y, -7*AngleDir(rootTrans.forward, targetPos - transform.position, rootTrans.up));
		}
	}
	
	
	
	/// <summary>
	/// Returns the dot of fwd × targetDir with up, positive when the target is to the right. It is
	/// not normalized, so fwd (0,0,1), target (3,0,0) and up (0,1,0) give 3, which is a roll of -21
	/// degrees.
	/// </summary>
	public override float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up){
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		return Vector3.Dot (perp, up);
	}
	
	
	public override void SwitchGlide(){
		if( animation.IsPlaying( "Flap" ) ) animation.Play( "SpecialAction" );
		else animation.Play ("Flap");
	}
	
	
	/// <summary>
	/// Leaves at half the normal speed toward x=±14, on the side of x=0 opposite the bird, at its
	/// current height.
	/// </summary>
	public override IEnumerator FlyInSleep(){
		actionStatus = "FlyAway";
		
		sleepParticle.Play ();
		skin.SetBlendShapeWeight(2,100);
		trophyController.Apus_pacificus(true);
		//交通情報
		if( standPos == "Ground" ) birdFactory.setGroundReservation( reserveNum, false );
		else birdFactory.setBranchReservation( reserveNum, false );
		
		
		//飛びっ放し対応
		if( animation.isPlaying ) animation.Stop ();
		
		isFlying = true;
		this.gameObject.layer = 13;
		targetPos = status.getSpawnPoint ();
		targetPos = transform.position;
		if (transform.position.x <= 0)
			targetPos.x = 14;
		else
			targetPos.x = -14;
		
		targetPos.y = transform.position.y;
		standPos = "FlyAway";
		
		// Unity treats a destroyed object as false, so the loop ends once Destroy takes effect.
		while( this ) {
			dropBirdShadow ();
			animation.Play("SpecialAction");
			
			moveDir = this.transform.TransformDirection (Vector3.forward * 4);
			controller.transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.LookRotation (targetPos - transform.position), Time.deltaTime * 5);
			
			Vector3 view_pos = Camera.main.WorldToViewportPoint (this.transform.position);
			// A viewport x outside -0.2 to 1.2 means the bird is 20% of a screen width past either
			// edge.
			if (view_pos.x < -0.2f || view_pos.x > 1.2f) {
				birdFactory.setBirdsList( gameObject );
				
				Destroy (dropShadow);
				//トリ山情報削除
				viewController.updateBirdNameList (status.getBirdIndex ());
				status.deleteExc ();
				Destroy (this.gameObject);
			}
			
			yield return null;
		}
		yield return null;
	}
	
	
	public override void Glide (){
		animation.wrapMode = WrapMode.Loop;
	}
	
	
	public override IEnumerator Walk (){
		yield break;
	}
	
	public override IEnumerator Landing (){
		// Adds the trigger only once and only for ground landings, so repeated landings do not
		// stack colliders.
		if( !gameObject.GetComponent(typeof(SphereCollider)) && standPos == "Ground" ) {
			SphereCollider sc = gameObject.AddComponent(typeof(SphereCollider)) as SphereCollider;
			sc.isTrigger = true;
			sc.center = new Vector3 (0, 0.75f, 0);
			sc.radius = 0.7f;
		}
		
		actionStatus = "Landing";
		controller.gameObject.layer = 9;
		// Gravity is 20 while landing and 0 in Fly.
		gravity = 20;
		animation.wrapMode = WrapMode.Once;
		animation.CrossFade("Hanging",0.05f);
		yield return null;
	}
	
	
	public override IEnumerator FlyAway () {
		actionStatus = "FlyAway";
		
		//交通情報
		if( standPos == "Ground" ) birdFactory.setGroundReservation( reserveNum, false );
		else birdFactory.setBranchReservation( reserveNum, false );
		//飛びっ放し対応
		if( animation.isPlaying ) animation.Stop ();
		
		isFlying = true;
		this.gameObject.layer = 13;
		bool emergency = status.getShaked();
		GameController gc = gameController.GetComponent(typeof(GameController)) as GameController;
		bool samePos = false;
		targetPos = status.getSpawnPoint();
		
		// Doubling x pushes the exit target further out than the spawn point, and y aims 3 units
		// above the bird.
		targetPos.x = targetPos.x * 2;
		targetPos.y = transform.position.y + 3;
		
		bool curve = true;
		
		standPos = "FlyAway";
		while( this ) {
			dropBirdShadow ();
			
			if( gliding == false ) animation.Play("SpecialAction"); else animation.Play("Flap");
			moveDir = this.transform.TransformDirection (Vector3.forward * flySpeed);
			
			//直進スイッチ
			if( curve ){ controller.transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.LookRotation (targetPos - transform.position), Time.deltaTime * 5); }
			
			//端いったら消える
			Vector3 view_pos = Camera.main.WorldToViewportPoint (this.transform.position);
			if (view_pos.x < -0.2f || view_pos.x > 1.2f) {
				birdFactory.setBirdsList( gameObject );
				
				Destroy (dropShadow);
				//トリ山情報削除
				viewController.updateBirdNameList (status.getBirdIndex ());
				status.deleteExc ();
				Destroy (this.gameObject);
			}
			yield return null;
		}
		
		yield return null;
	}
	
	
	
}
