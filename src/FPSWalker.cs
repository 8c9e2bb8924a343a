/*
 * Moves a CharacterController from input each physics step. Steering and jumping only apply while
 * grounded, gravity always accumulates, and the next step's grounded flag comes from whether the
 * last Move hit something below.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
[Serializable]
public class FPSWalker : MonoBehaviour
{
	public float speed;

	public float jumpSpeed;

	public float gravity;

	private Vector3 moveDirection;

	private bool grounded;

	public FPSWalker()
	{
		speed = 6f;
		jumpSpeed = 8f;
		gravity = 20f;
		moveDirection = Vector3.zero;
	}

	public virtual void FixedUpdate()
	{
		if (grounded)
		{
			moveDirection =
				new Vector3(
					Input.GetAxis("Horizontal"),
					0,
					Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			if (Input.GetButton("Jump"))
			{
				moveDirection.y = jumpSpeed;
			}
		}
		// Gravity also applies on the ground, so the controller keeps pressing into the floor and
		// the Below flag stays set.
		moveDirection.y = moveDirection.y - gravity * Time.deltaTime;
		CharacterController controller =
			(CharacterController)GetComponent(typeof(CharacterController));
		CollisionFlags flags =
			controller.Move(moveDirection * Time.deltaTime);
		grounded = (flags & CollisionFlags.Below) != 0;
	}

	public virtual void Main()
	{
	}
}
