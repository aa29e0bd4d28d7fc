// Stand-in for iTween, the tweening library: MoveTo and RotateTo take an object to a position or
// rotation over a time, through an iTween component on that object. Disabling the component pauses
// the tween.
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool moving;
	Vector3 moveFrom;
	Vector3 moveTo;
	float moveTime;
	float moveElapsed;

	bool turning;
	Quaternion turnFrom;
	Quaternion turnTo;
	float turnTime;
	float turnElapsed;

	/// <summary>
	/// Moves target to position (world space) over time seconds.
	/// </summary>
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = On(target);
		tween.moving = true;
		tween.moveFrom = target.transform.position;
		tween.moveTo = position;
		tween.moveTime = time;
		tween.moveElapsed = 0;
	}

	/// <summary>
	/// Turns target to the euler angles (world space) over time seconds.
	/// </summary>
	public static void RotateTo(GameObject target, Vector3 eulerAngles, float time)
	{
		iTween tween = On(target);
		tween.turning = true;
		tween.turnFrom = target.transform.rotation;
		tween.turnTo = Quaternion.Euler(eulerAngles);
		tween.turnTime = time;
		tween.turnElapsed = 0;
	}

	static iTween On(GameObject target)
	{
		iTween tween = target.GetComponent<iTween>();
		if (tween == null)
		{
			tween = target.AddComponent<iTween>();
		}
		return tween;
	}

	void Update()
	{
		if (moving)
		{
			moveElapsed += Time.deltaTime;
			float t = Progress(moveElapsed, moveTime);
			transform.position = Vector3.Lerp(moveFrom, moveTo, t);
			moving = t < 1;
		}
		if (turning)
		{
			turnElapsed += Time.deltaTime;
			float t = Progress(turnElapsed, turnTime);
			transform.rotation = Quaternion.Slerp(turnFrom, turnTo, t);
			turning = t < 1;
		}
	}

	static float Progress(float elapsed, float time)
	{
		if (time <= 0 || elapsed >= time)
		{
			return 1;
		}
		return elapsed / time;
	}
}
