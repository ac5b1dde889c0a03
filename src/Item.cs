/*
 * Remembers an item's starting local pose so RecoverItem can put it back and mark it untaken.
 */
using UnityEngine;
using System.Collections;

public class Item : MonoBehaviour {

	public bool taken;
	public int score=1;

	public Vector3 OriginalLocalPos;
	public Vector3 OriginalLocalAngle;

	void Awake() { 
		OriginalLocalPos = transform.localPosition;
		OriginalLocalAngle = transform.localEulerAngles;
	}
	/// <summary>
	/// When run as a coroutine, clears taken after ten seconds.
	/// </summary>
	IEnumerator ReScore()
	{
		yield return new WaitForSeconds (10);
		taken = false;
	}

	public void RecoverItem()
	{
		transform.localPosition = OriginalLocalPos;
		transform.localEulerAngles = OriginalLocalAngle;
		taken = false;
	}
}
