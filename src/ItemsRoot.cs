/*
 * Saves this object's local pose, parent and child Item components in Awake. RecoverItemsPos puts
 * that pose back, resets each Item, and after one second unparents the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemsRoot : MonoBehaviour
{
	private Vector3 _originalLocalPos;

	private Vector3 _originalLoaclAngle;

	private Item[] Items;
	
	private Transform _originalParent;

	private void Awake()
	{
		this._originalLocalPos = transform.localPosition;
		this._originalLoaclAngle = transform.localEulerAngles;
		this._originalParent = transform.parent;
		this.Items = gameObject.GetComponentsInChildren<Item>();
	}

	public void RecoverItemsPos()
	{	
        transform.SetParent(_originalParent);
        transform.localPosition = _originalLocalPos;
        transform.localEulerAngles = this._originalLoaclAngle;
		for (int i = 0; i < this.Items.Length; i++)
		{
			this.Items[i].RecoverItem();
		}
        StartCoroutine(WaitToSetItemsParent());
    }

	private IEnumerator WaitToSetItemsParent()
	{
	    // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the unparenting does not
	    // happen.
	    yield return new WaitForSeconds(1.0f);
	    this.transform.SetParent(null);
    }
	
}
