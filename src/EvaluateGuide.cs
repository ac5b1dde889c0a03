using UnityEngine;

/// <summary>
/// The review prompt that Pause shows at milestone win counts. Its buttons are wired in the scene.
/// </summary>
public class EvaluateGuide : MonoBehaviour
{
}
