/*
 * Passes each button forwarded through OnButtonAction on to this object's OnButtonPress handlers.
 */
using UnityEngine;

public class ButtonNetWork : MonoBehaviour
{
	void OnButtonAction(GameObject obj)
	{
		gameObject.SendMessage("OnButtonPress", obj);
	}
}
