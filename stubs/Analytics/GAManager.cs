// Stand-in for the analytics service: each event is written to the log instead of being sent.
using UnityEngine;

public class GAManager : SingeltonBase<GAManager>
{
	public void LogDesignEvent(string eventId)
	{
		Debug.Log("Analytics: design event " + eventId);
	}

	/// <summary>
	/// isSink: true when the amount is spent, false when it is gained.
	/// </summary>
	public void LogResourceEvent(bool isSink, string currency, int amount, string itemType, string itemId)
	{
		Debug.Log("Analytics: resource event " + (isSink ? "spent " : "gained ") + amount + " " + currency + ", item " + itemType + "/" + itemId);
	}
}
