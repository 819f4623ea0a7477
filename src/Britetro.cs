using UnityEngine;

/// <summary>
/// Network script of the roaming talent search scene (room BritetroR).
/// </summary>
[RequireComponent(typeof(ButtonNetWork))]
public class Britetro : MonoBehaviour
{
	public GameObject messageBox;
}
