using UnityEngine;

public class EffectLoader : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
}
