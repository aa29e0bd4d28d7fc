using UnityEngine;

/// <summary>
/// Drives an NPC's animator through NPCAnimation: locomotion while the NPC moves, at its speed,
/// and idle while it stands. A kill calls disableAI and then playDeathAnimation.
/// </summary>
public class NPCAnimationController : MonoBehaviour
{
	private NPCAnimation npcAnimation;
	private Vector3 lastPosition;
	private bool moving;

	void Awake()
	{
		npcAnimation = new NPCAnimation(GetComponent<Animator>());
	}

	void Start()
	{
		lastPosition = transform.position;
		npcAnimation.idleAnimation();
	}

	void Update()
	{
		Vector3 step = transform.position - lastPosition;
		lastPosition = transform.position;
		// The bools change only when the NPC starts or stops, so a state that its other scripts
		// set while it stands, such as shooting, is kept.
		if (step.magnitude > 0.001f && !moving)
		{
			moving = true;
			npcAnimation.locomotionAnimation();
		}
		else if (step.magnitude <= 0.001f && moving)
		{
			moving = false;
			npcAnimation.idleAnimation();
		}
		if (moving)
		{
			npcAnimation.setLocomotionSpeed(step.magnitude / Time.deltaTime);
		}
	}

	/// <summary>
	/// Switches off every script on the NPC, this one too, and its navigation, so nothing moves or
	/// shoots any more; the Animator stays on for the death.
	/// </summary>
	public void disableAI()
	{
		foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
		{
			script.enabled = false;
		}
		if (GetComponent<NavMeshAgent>())
		{
			GetComponent<NavMeshAgent>().enabled = false;
		}
	}

	public void playDeathAnimation()
	{
		npcAnimation.deathAnimation();
	}
}
