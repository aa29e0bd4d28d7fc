// Stand-in for the Behavior Designer Tactical Pack: the bullet. setAngle gives the direction it
// flies in every frame at speed; the first thing it hits that is not its shooter ends it.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tactical
{
	public class Bullet : MonoBehaviour
	{
		/// <summary>
		/// Units per second.
		/// </summary>
		float speed = 20;
		Vector3 direction;
		// The objects whose colliders the bullet was fired from inside: the shooter's body and its
		// range trigger. Hitting them does not stop it.
		List<GameObject> shooter = new List<GameObject>();

		/// <summary>
		/// Called just after the bullet is spawned at the muzzle.
		/// </summary>
		public void setAngle(Vector3 angle)
		{
			direction = angle.normalized;
			shooter = new List<GameObject>();
			foreach (Collider c in Physics.OverlapSphere(transform.position, 0.1f))
			{
				shooter.Add(c.gameObject);
			}
		}

		void Update()
		{
			transform.position += direction * speed * Time.deltaTime;
		}

		/// <summary>
		/// Trigger zones the bullet passes through do not stop it; solid colliders do.
		/// </summary>
		void OnTriggerEnter(Collider other)
		{
			if (!other.isTrigger)
			{
				Hit(other.gameObject);
			}
		}

		void OnCollisionEnter(Collision collision)
		{
			Hit(collision.gameObject);
		}

		void Hit(GameObject target)
		{
			if (!shooter.Contains(target))
			{
				Destroy(gameObject);
			}
		}
	}
}
