/*
 * Moves a bird with a CharacterController: while grounded it walks forward at 0.5 units per second
 * in its own facing direction, and gravity acts on it every frame. Start spawns a drop-shadow
 * prefab from Resources at height 0.05, and Update keeps that shadow under the bird.
 */
using UnityEngine;

public class __BirdController : MonoBehaviour
{
	public float gravity = 20.0f;
	public Vector3 moveDir = Vector3.zero;

	CharacterController controller;
	BirdStatus status;
	public GameObject branch;
	Vector3 targetPos;
	float lifeTime = 0.0f;
	int rnd;
	System.Action[] actions;
	InventoryAction actionType;	//羽ばたきを再現する状態
	bool isFlying;
	GameObject dropShadow;

	public void Awake ()
	{
		this.isFlying = true;
	}

	public void Start () {
		// Random.Range with int arguments excludes the maximum, so x is in -4..3 and z in -6..5.
		this.targetPos = new Vector3( Random.Range (-4, 4), 0, Random.Range (-6, 6));

		controller = (CharacterController)transform.GetComponent (typeof(CharacterController));
		this.branch = GameObject.Find ("Branch");
		this.dropShadow = (GameObject)Instantiate (
			Resources.Load ("Shadow/DropShadow"), 
			new Vector3 (this.transform.position.x, 0.05f, this.transform.position.z), 
			Quaternion.identity);
		moveDir = Vector3.zero;
	}

	public void Update ()
	{
		this.lifeTime += Time.deltaTime;
		// The shadow keeps its own height of 0.05 and follows only the bird's x and z.
		this.dropShadow.transform.position = new Vector3 (this.transform.position.x, this.dropShadow.transform.position.y,this.transform.position.z);
		// The walk is set only on the ground; in the air moveDir is kept, so the downward speed
		// grows by gravity each frame.
		if (this.controller.isGrounded)
			this.moveDir = this.transform.TransformDirection (Vector3.forward * 0.5f);
		// With a frame of 0.02 s, gravity 20 takes 0.4 off y each frame, and Move scales the whole
		// vector by 0.02 again.
		this.moveDir.y = moveDir.y - gravity * Time.deltaTime;
		this.controller.Move (this.moveDir * Time.deltaTime);
	}
}
