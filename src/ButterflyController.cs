/*
 * Drives a butterfly straight ahead every frame through its CharacterController. It destroys the
 * butterfly once it has lived over two seconds, but only while its parent is named Butterfly.
 * Start tags the object, sets its layer, caches the controller and loops its animation.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ButterflyController : UnityEngine.MonoBehaviour
{
	private UnityEngine.CharacterController controller;

	private Vector3 targetPos;

	private Vector3 moveDir;

	private float speed;

	private float lifeTime;

	public ButterflyController()
	{
		speed = 1f;
	}

	public virtual void Start()
	{
		this.gameObject.layer = 18;
		this.gameObject.tag = "Butterfly";
		controller = (UnityEngine.CharacterController)this.transform.GetComponent(typeof(UnityEngine.CharacterController));
		this.animation.wrapMode = WrapMode.Loop;
	}

	public virtual void Update()
	{
		move();
		lifeTime += Time.deltaTime;
		// lifeTime adds frame time, so this fires on the first frame after two seconds have passed
		// since the component started updating. Under any other parent the butterfly keeps flying.
		if (this.transform.parent.name == "Butterfly" && lifeTime > 2f)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public virtual void setTargetPos(Vector3 p)
	{
		targetPos = p;
	}

	public virtual void setSpeed(float s)
	{
		speed = s;
	}

	public virtual void move()
	{
		// Velocity is 2 times speed along the object's facing, so speed 1 covers 2 units per
		// second once scaled by deltaTime below.
		moveDir = this.transform.TransformDirection(Vector3.forward * 2f * speed);
		controller.Move(moveDir * Time.deltaTime);
	}

	public virtual void Main()
	{
	}
}
