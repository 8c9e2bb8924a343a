/*
 * Jitters a transform around its rest position within a sphere of radius shakeAmount. While shake
 * is positive it counts down by deltaTime times decreaseFactor, then the transform snaps back.
 */
using System;
using UnityEngine;

[Serializable]
public class ShakeCamera : MonoBehaviour
{
	public Transform camTransform;

	public float shake;

	public float shakeAmount;

	public float decreaseFactor;

	public Vector3 originalPos;

	public ShakeCamera()
	{
		shakeAmount = 0.7f;
		decreaseFactor = 1f;
	}

	public virtual void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}

	public virtual void OnEnable()
	{
		// The rest position is captured on each enable.
		originalPos = camTransform.localPosition;
	}

	public virtual void Update()
	{
		if (shake > 0)
		{
			camTransform.localPosition =
				originalPos + UnityEngine.Random.insideUnitSphere * shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shake = 0;
			camTransform.localPosition =
				originalPos;
		}
	}

	public virtual void Main()
	{
	}
}
