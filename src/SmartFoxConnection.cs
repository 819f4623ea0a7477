/*
 * Keeps one SmartFox client in a static field so scripts in any scene can share it. Reading or
 * assigning Connection first creates a GameObject hosting this component when none exists, so that
 * OnApplicationQuit can disconnect a connected client on exit. IsInitialized only checks the field
 * and creates nothing.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Util;
using Sfs2X.Logging;

public class SmartFoxConnection : MonoBehaviour
{
	private static SmartFoxConnection mInstance = null;
	
	// SmartFox connection is static to allow scene switching without losing the connection!
	private static SmartFox smartFox;
	
	public static SmartFox Connection
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new GameObject("SmartFoxConnection").AddComponent(typeof(SmartFoxConnection)) as SmartFoxConnection;
			}
			return smartFox;
		}
		set
		{
			// Ensure that singleton is instantiated
			if (mInstance == null)
			{
				mInstance = new GameObject("SmartFoxConnection").AddComponent(typeof(SmartFoxConnection)) as SmartFoxConnection;
			}
			
			smartFox = value;
		}
	}
	
	public static bool IsInitialized
	{
		get
		{
			return smartFox != null;
		}
	}
	
	private void OnApplicationQuit()
	{
		if (smartFox != null && smartFox.IsConnected)
			smartFox.Disconnect();
	}
}
