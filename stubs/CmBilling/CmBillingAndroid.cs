// Stand-in for the China Mobile SMS billing SDK's Unity wrapper (CmBillingAndroid). No payment is possible
// here, so it answers unpaid: InitializeApp reports no phone id and DoBilling a failed payment, each to the
// named callback object and method, as the SDK's UnitySendMessage does. ExitWithUI quits the application.
using UnityEngine;

public class CmBillingAndroid
{
	private static CmBillingAndroid instance;

	public static CmBillingAndroid Instance
	{
		get
		{
			if (instance == null)
				instance = new CmBillingAndroid();
			return instance;
		}
	}

	// What IsMusicEnabled answers; on unless a test sets it.
	public bool MusicEnabled = true;

	public void InitializeApp()
	{
	}

	public void InitializeApp(string appName, string companyName, string telNumber, string extra, string gameObjectName, string callbackMethod)
	{
		Reply(gameObjectName, callbackMethod, "null");
	}

	public bool IsMusicEnabled()
	{
		return MusicEnabled;
	}

	public void DoBilling(bool useSms, bool isRepeated, string billingCode, string cpParam, string gameObjectName, string callbackMethod)
	{
		Reply(gameObjectName, callbackMethod, "fail:" + billingCode);
	}

	public void ExitWithUI()
	{
		Application.Quit();
	}

	private static void Reply(string gameObjectName, string callbackMethod, string result)
	{
		GameObject target = GameObject.Find(gameObjectName);
		if (target != null)
			target.SendMessage(callbackMethod, result, SendMessageOptions.DontRequireReceiver);
	}
}
