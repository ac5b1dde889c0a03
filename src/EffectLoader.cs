using UnityEngine;

public class EffectLoader : MonoBehaviour {
	/// <summary>
	/// Unity creates components itself, and this constructor does no setup.
	/// </summary>
	public EffectLoader() { }
	// Use this for initialization
	void Start () {
	}
}
