/*
 * Asks the ItemManager to recount items whenever a collider tagged Item enters this trigger.
 */
using UnityEngine;

public class CalculateItems : MonoBehaviour {

	public ItemManager manager;

	void Start () {
		if (!manager) {
			manager = FindObjectOfType<ItemManager> ();
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag ("Item")) {
			manager.CalculItems ();
		}
	}
}
