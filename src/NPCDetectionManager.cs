using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on the player. An attack reaches the NPCs within range of the player and goes through the
/// same health, ragdoll and score code as the bullets and bites: people die, cars are wrecked,
/// robots, prey, sea creatures and the boss lose health. A grab takes one person into the hand.
/// </summary>
public class NPCDetectionManager : MonoBehaviour
{
	/// <summary>
	/// Health a hit takes from robots, prey, sea creatures and the boss; kills and stomps take
	/// killDamage, as much as a melee kill.
	/// </summary>
	public int hitDamage = 10;
	public int killDamage = 50;

	public void AttackTarget(Constants.AttackType attackType, int range)
	{
		Collider[] inReach = Physics.OverlapSphere(transform.position, range);

		if (attackType == Constants.AttackType.Grab)
		{
			// The hand holds one person, the first one in reach.
			foreach (Collider c in inReach)
			{
				if (c.CompareTag("Enemy"))
				{
					StopMoving(c.gameObject);
					References.Instance.ApplyGrabEffect(c, References.Instance._playerAttackController.GrabPosition, true);
					c.tag = "Untagged";
					return;
				}
			}
			return;
		}

		List<GameObject> attacked = new List<GameObject>();
		foreach (Collider c in inReach)
		{
			// An NPC with several colliders takes the attack once.
			if (attacked.Contains(c.gameObject))
			{
				continue;
			}
			attacked.Add(c.gameObject);
			// A stomp throws everything away from the player; the other attacks along its facing.
			Vector3 direction = transform.forward;
			if (attackType == Constants.AttackType.STOMP)
			{
				direction = (c.transform.position - transform.position).normalized;
			}
			AttackNPC(c, attackType, direction);
		}
	}

	/// <summary>
	/// One NPC takes the attack, chosen by its tag; anything else is left alone.
	/// </summary>
	public void AttackNPC(Collider npc, Constants.AttackType attackType, Vector3 direction)
	{
		int damage = attackType == Constants.AttackType.HIT ? hitDamage : killDamage;
		switch (npc.tag)
		{
			case "Enemy":
			case "fish":
				AttackCreature(npc, damage, direction);
				break;
			case "Robot":
			case "Prey":
				npc.GetComponent<EnemyHealthController>().ReduceHealthEnemy(damage);
				break;
			case "SuperVillian":
				npc.GetComponent<NPCSuperVillian>().ReduceHeath(damage);
				npc.GetComponent<Animator>().SetBool("GotHit", true);
				break;
			case "TrafficCar":
				References.Instance._pointsmanager.updateScore("TrafficCar");
				References.Instance.ApplyCollisionEffectVehicle(npc, direction, false);
				npc.tag = "Untagged";
				break;
		}
	}

	/// <summary>
	/// People and fish, by what moves them: swimmers and walkers lose health, aliens ragdoll,
	/// shooters fall dead, and anyone else is thrown by the enemy collision effect. Each is scored
	/// once and untagged, as a bullet does.
	/// </summary>
	void AttackCreature(Collider creature, int damage, Vector3 direction)
	{
		if (creature.GetComponent<Swimmer>())
		{
			creature.GetComponent<Swimmer>().DescreaseHealth(damage);
		}
		else if (creature.GetComponent<SurfaceMove>())
		{
			creature.GetComponent<SurfaceMove>().DescreaseHealth(damage);
		}
		else if (creature.GetComponent<RagdollSetter>())
		{
			creature.GetComponent<RagdollSetter>().Kill();
		}
		else if (creature.GetComponent<NPCAnimationController>())
		{
			creature.GetComponent<NPCAnimationController>().disableAI();
			creature.GetComponent<NPCAnimationController>().playDeathAnimation();
			Destroy(creature.gameObject, 4f);
		}
		else
		{
			StopMoving(creature.gameObject);
			// Scores the person, plays the death cry and ragdolls the body itself.
			References.Instance.ApplyCollisionEffectEnemy(creature, direction, true);
			return;
		}
		References.Instance._pointsmanager.updateScoreTagBased(creature.tag);
		creature.tag = "Untagged";
	}

	/// <summary>
	/// A person's own walking or swimming stops, so it does not walk out of the attack.
	/// </summary>
	void StopMoving(GameObject person)
	{
		if (person.GetComponent<WanderingAI>())
		{
			person.GetComponent<WanderingAI>().enabled = false;
		}
		if (person.GetComponent<Swimmer>())
		{
			person.GetComponent<Swimmer>().enabled = false;
		}
		if (person.GetComponent<SurfaceMove>())
		{
			person.GetComponent<SurfaceMove>().enabled = false;
		}
	}
}
