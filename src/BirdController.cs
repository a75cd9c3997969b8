using UnityEngine;
using System.Collections;

/// <summary>
/// The common behaviour of a bird on stage, and the controller of every bird without a species
/// class. It takes a perch from the BirdFactory, flies in, lands, and then repeats Behave: walks,
/// sings, turns, shows its habit or moves to another perch, until it is shaken or its time is up.
/// Then it frees the perch, flies out past the screen edge and is destroyed.
/// A copy tagged "BirdBookBird" (capture panel, book) does no stage work: it is frozen in Idle.
/// </summary>
public class BirdController : MonoBehaviour {
	protected Vector3 targetPos;
	protected Vector3 moveDir = Vector3.zero;
	protected float gravity = 0f;
	protected float lifeTime, lifeRnd;
	protected string actionStatus = "Idle";
	protected string standPos = "";
	protected string turnAnim = "Turn";
	protected bool isFlying, isHitBird, goBranch;
	protected int reserveNum = -1;
	protected GameObject targetObj, hitTarget, dropShadow, gameController;
	protected CharacterController controller;
	protected BirdStatus status;
	protected BirdFactory birdFactory;
	protected TrophyController trophyController;
	protected ViewController viewController;
	protected ParticleSystem onpuParticle;

	GameController gc;
	OptionController optionCtrl;
	AudioSource callSE;

	const float flySpeed = 4f;
	const float flyAwaySpeed = 5f;

	public virtual void Start () {
		if (gameObject.tag != "BirdBookBird") makeOnpu();
		StartCoroutine(init());
	}

	// The note particle sits above the head and follows the bird.
	void makeOnpu () {
		GameObject onpu = (GameObject)Instantiate(Resources.Load("Particle/OnpuPrefab3"), transform.position + new Vector3(0, 0.9f, 0.8f), Quaternion.Euler(270, 0, 0));
		onpu.transform.parent = transform;
		onpuParticle = onpu.GetComponent<ParticleSystem>();
	}

	protected IEnumerator init () {
		status = GetComponent<BirdStatus>();
		if (gameObject.tag == "BirdBookBird") yield break;
		gameController = GameObject.FindGameObjectWithTag("GameController");
		gc = gameController.GetComponent<GameController>();
		birdFactory = gameController.GetComponent<BirdFactory>();
		trophyController = gameController.GetComponent<TrophyController>();
		viewController = gameController.GetComponent<ViewController>();
		optionCtrl = gameController.GetComponent<OptionController>();
		controller = GetComponent<CharacterController>();
		callSE = GetComponent<AudioSource>();
		// Species classes whose Start makes their own particle still need the base's notes.
		if (onpuParticle == null) makeOnpu();
		dropBirdShadow();
		lifeTime = Time.timeSinceLevelLoad;
		lifeRnd = Random.Range(30f, 60f);

		// A perch of the kind the bird prefers, else one of the other kind.
		bool toGround = Random.Range(0f, 1f) < status.groundRate;
		Hashtable table = toGround ? birdFactory.getGroundReservation(-1) : birdFactory.getBranchReservation(-1);
		if (table == null) table = toGround ? birdFactory.getBranchReservation(-1) : birdFactory.getGroundReservation(-1);
		if (table != null) {
			takeReservation(table);
			standPos = goBranch ? "Branch" : "Ground";
		}
		extInit();

		if (table == null) {
			yield return StartCoroutine(FlyAway());
			yield break;
		}
		yield return StartCoroutine(Fly());
		// The extra frame keeps an action that ends at once from looping within one frame.
		while (this) {
			yield return StartCoroutine(Behave());
			yield return null;
		}
	}

	void takeReservation (Hashtable table) {
		reserveNum = (int)table["num"];
		targetObj = (GameObject)table["target"];
		goBranch = (bool)table["branch"];
		targetPos = targetObj.transform.position;
	}

	public virtual void extInit () {
	}

	public void Update () {
		if (gameObject.tag == "BirdBookBird") return;
		if (!controller.isGrounded) moveDir.y -= gravity * Time.deltaTime;
		controller.Move(moveDir * Time.deltaTime);
		if (dropShadow) dropShadow.transform.position = new Vector3(transform.position.x, 0.01f, transform.position.z);
	}

	public virtual void LateUpdate () {
		if (gameObject.tag != "BirdBookBird") return;
		gameObject.layer = 16;
		transform.localPosition = status.birdBookPos;
		animation["Idle"].time = 1;
		animation.wrapMode = WrapMode.Once;
		animation.Play("Idle");
		Destroy(this);
	}

	// The shadow is made on first use and kept under the bird.
	protected void dropBirdShadow () {
		if (!dropShadow) {
			dropShadow = (GameObject)Instantiate(Resources.Load("Shadow/DropShadow"), new Vector3(transform.position.x, 0.01f, transform.position.z), Quaternion.identity);
		}
		dropShadow.transform.position = new Vector3(transform.position.x, 0.01f, transform.position.z);
	}

	void play (string clip, WrapMode mode) {
		animation.wrapMode = mode;
		animation.Play(clip);
	}

	void checkTrophies () {
		trophyController.checkTrophy(status.trophies);
	}

	// Stands still for s seconds of game time, or until the bird is shaken.
	protected IEnumerator idle (float s) {
		play("Idle", WrapMode.Loop);
		float t = 0;
		while (t < s && !status.getShaked()) {
			t += Time.deltaTime;
			yield return null;
		}
	}

	public virtual IEnumerator Behave () {
		if (status.getShaked() || Time.timeSinceLevelLoad - lifeTime > lifeRnd) {
			yield return StartCoroutine(FlyAway());
			yield break;
		}
		actionStatus = "Idle";
		float r = Random.Range(0f, 1f);
		if (r < 0.15f && standPos == "Ground") yield return StartCoroutine(Walk());
		else if (r < 0.45f) yield return StartCoroutine(Tweet());
		else if (r < 0.55f) yield return StartCoroutine(Turn());
		else if (r < 0.65f) yield return StartCoroutine(Habit());
		else if (r < 0.72f) yield return StartCoroutine(FlyToLanding());
		else yield return StartCoroutine(idle(Random.Range(1f, 3f)));
	}

	// Flies in to the reserved perch.
	public virtual IEnumerator Fly () {
		actionStatus = "Fly";
		yield return StartCoroutine(flyToTarget());
	}

	// Steers straight at the perch, then lands. Shaken on the way, it leaves instead.
	IEnumerator flyToTarget () {
		isFlying = true;
		gravity = 0;
		play("Fly", WrapMode.Loop);
		float t = 0;
		while (true) {
			if (status.getShaked()) {
				yield return StartCoroutine(FlyAway());
				yield break;
			}
			if (targetObj) targetPos = targetObj.transform.position;
			if (Vector3.Distance(targetPos, transform.position) < 0.3f || t > 15f) break;
			// Held up on a branch box above a lower target: drop through it.
			if (controller.isGrounded && targetPos.y < transform.position.y - 0.2f)
				transform.position = transform.position + new Vector3(0, -0.15f, 0);
			transform.LookAt(targetPos);
			moveDir = transform.TransformDirection(Vector3.forward * flySpeed);
			dropBirdShadow();
			t += Time.deltaTime;
			yield return null;
		}
		// Level out before touching down.
		Vector3 fwd = transform.forward;
		fwd.y = 0;
		if (fwd.sqrMagnitude > 0.0001f) transform.LookAt(transform.position + fwd);
		yield return StartCoroutine(Landing());
	}

	// Moves to another perch (ground or branch by groundRate). The old perch is freed only once a
	// new one is held; with none free the bird stays.
	public virtual IEnumerator FlyToLanding () {
		Hashtable table;
		bool toGround = Random.Range(0f, 1f) < status.groundRate;
		if (isHitBird && standPos == "Ground") table = birdFactory.getGroundReservation(reserveNum);
		else if (toGround) table = birdFactory.getGroundReservation(goBranch ? -1 : reserveNum);
		else table = birdFactory.getBranchReservation(goBranch ? reserveNum : -1);
		if (table == null) yield break;
		freeReservation();
		takeReservation(table);
		actionStatus = "FlyToLanding";
		hitTarget = null;
		transform.position = transform.position + new Vector3(0, 0.05f, 0);
		yield return StartCoroutine(flyToTarget());
		isHitBird = false;
	}

	void freeReservation () {
		if (goBranch) birdFactory.setBranchReservation(reserveNum, false);
		else birdFactory.setGroundReservation(reserveNum, false);
	}

	public virtual IEnumerator Landing () {
		actionStatus = "Landing";
		gravity = 20;
		moveDir = Vector3.zero;
		transform.position = targetPos + new Vector3(0, 0.1f, 0);
		play("Landing", WrapMode.Once);
		// A branch with nothing to stand on below its target holds the bird at the target.
		float t = 0;
		while (this && !controller.isGrounded && t < 3f && !(goBranch && transform.position.y < targetPos.y - 0.1f)) {
			t += Time.deltaTime;
			dropBirdShadow();
			yield return null;
		}
		if (!this) yield break;
		if (goBranch && !controller.isGrounded) {
			transform.position = targetPos;
			gravity = 0;
		}
		moveDir = Vector3.zero;
		isFlying = false;
		standPos = goBranch ? "Branch" : "Ground";
		hitTarget = targetObj;
		actionStatus = "Idle";
		play("Idle", WrapMode.Loop);
		checkTrophies();
	}

	// Walks a short way on the ground, back toward its perch when it has strayed.
	public virtual IEnumerator Walk () {
		if (standPos != "Ground") yield break;
		actionStatus = "Walk";
		float dir = Random.Range(0, 2) == 0 ? -1f : 1f;
		if (targetObj) {
			float dx = targetObj.transform.position.x - transform.position.x;
			if (dx > 0.8f) dir = 1f; else if (dx < -0.8f) dir = -1f;
		}
		transform.LookAt(transform.position + new Vector3(dir, 0, 0));
		play("Walk", WrapMode.Loop);
		float t = 0;
		while (t < 1.5f && !status.getShaked()) {
			moveDir = new Vector3(dir * 0.5f, moveDir.y, 0);
			t += Time.deltaTime;
			yield return null;
		}
		moveDir = new Vector3(0, moveDir.y, 0);
		play("Idle", WrapMode.Loop);
	}

	// Above tweetRate the habit, a low roll the special display, else the song.
	public virtual IEnumerator Tweet () {
		moveDir = Vector3.zero;
		float actRnd = Random.Range(0f, 1f);
		if (actRnd > status.tweetRate) yield return StartCoroutine(Habit());
		else if (actRnd < 0.2f) yield return StartCoroutine(SpecialTweet());
		else yield return StartCoroutine(TweetAction());
	}

	public virtual IEnumerator TweetAction () {
		actionStatus = "Tweet";
		play("Tweet", WrapMode.Once);
		onpuParticle.Play();
		float len = Mathf.Clamp(callSE.clip.length, 1f, 3f);
		if (optionCtrl.GetOptionTweet() > 0) callSE.PlayOneShot(callSE.clip);
		checkTrophies();
		yield return new WaitForSeconds(len);
		onpuParticle.Stop();
	}

	public virtual IEnumerator SpecialTweet () {
		actionStatus = "SpecialTweet";
		checkTrophies();
		yield return StartCoroutine(SpecialAction());
	}

	public virtual IEnumerator SpecialAction () {
		play("SpecialAction", WrapMode.Once);
		float t = 0;
		while (t < 1f) {
			t += Time.deltaTime;
			yield return null;
		}
	}

	public virtual IEnumerator SpecialAction (int c) {
		return SpecialAction();
	}

	protected IEnumerator Habit () {
		play("Habit", WrapMode.Once);
		yield return new WaitForSeconds(1f);
	}

	// Turns on the spot by a random angle over half a second.
	protected IEnumerator Turn () {
		play(turnAnim, WrapMode.Once);
		float angle = Random.Range(-150f, 150f);
		float t = 0;
		while (t < 0.5f) {
			float dt = Time.deltaTime;
			transform.Rotate(0, angle * dt / 0.5f, 0, Space.World);
			t += dt;
			yield return null;
		}
	}

	// Frees the perch and flies out: to the fly-away point when shaken, else past the screen edge
	// on its spawn side. Off screen (or after 10 s) it leaves the stage.
	public virtual IEnumerator FlyAway () {
		actionStatus = "FlyAway";
		freeReservation();
		reserveNum = -1;
		standPos = "FlyAway";
		hitTarget = null;
		isFlying = true;
		gravity = 0;
		play("Fly", WrapMode.Loop);
		Vector3 sp = status.getSpawnPoint();
		float side = sp.x != 0 ? sp.x : transform.position.x;
		targetPos = new Vector3(side * 2, sp.y + 3, sp.z);
		if (System.Math.Abs(targetPos.x) < 12f) targetPos.x = side < 0 ? -12f : 12f;
		if (status.getShaked() && gc.getFlyAwayPos() != Vector3.zero) targetPos = gc.getFlyAwayPos();
		bool curve = true;
		float t = 0;
		while (this) {
			dropBirdShadow();
			if (curve) {
				if (Vector3.Distance(targetPos, transform.position) < 1f) curve = false;
				else transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(targetPos - transform.position), Time.deltaTime * 5);
			}
			moveDir = transform.TransformDirection(Vector3.forward * flyAwaySpeed);
			t += Time.deltaTime;
			Vector3 vp = Camera.main.WorldToViewportPoint(transform.position);
			if (vp.x < -0.2f || vp.x > 1.2f || vp.y > 1.2f || t > 10f) {
				leaveStage();
				yield break;
			}
			yield return null;
		}
	}

	// Leaves the factory's list (the name list shares it, so the slot is cleared first), drops the
	// icons and the shadow, and destroys the bird.
	protected virtual void leaveStage () {
		int index = status.getBirdIndex();
		birdFactory.setBirdsList(gameObject);
		status.deleteExc();
		status.deleteUnknown();
		Destroy(dropShadow);
		viewController.updateBirdNameList(index);
		Destroy(gameObject);
	}

	public virtual IEnumerator FlyInSleep () {
		return FlyAway();
	}

	// The gliding and body-shape steps are the flying species' own (Hirundo_rustica, Apus_pacificus).
	public virtual float AngleDir (Vector3 fwd, Vector3 targetDir, Vector3 up) {
		return 0;
	}

	public virtual void SwitchGlide () {
	}

	public virtual void Glide () {
	}

	public virtual void ShapeToFly () {
	}

	public virtual void ShapeToIdle () {
	}

	public virtual void SpawnBatterfly () {
	}

	public string getActionStatus () {
		return actionStatus;
	}

	public string getHitTarget () {
		return hitTarget ? hitTarget.name : "";
	}

	public string getStandPos () {
		return standPos;
	}
}
