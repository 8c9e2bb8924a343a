/*
 * On any collision, Unity runs the returned IEnumerator as a coroutine. It waits one second, then
 * zeroes the material's alpha.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PowerUp : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator OnCollisionEnter(Collision collision)
	{
		yield return new WaitForSeconds(1);
		Color color = gameObject.GetComponent<Renderer>().material.color;
		color.a = 0;
		gameObject.GetComponent<Renderer>().material.color = color;
	}

	public virtual void Main()
	{
	}
}
