// Stand-in for the Android Java bridge (built into the game assembly so it can call back): the store answers unpaid, a redeem code is refused, the name dialog is answered by the host.
using System;
using UnityEngine;

public class AndroidWarper : MonoBehaviour
{
	public delegate void EnverimentDelegate(int iChannel, int iType);
	public delegate void ChangeNameDelegate(string sName, string sEmail);
	public delegate void SoundSwitchDelegate(bool bOn);
	public delegate void UnregisterEventDelegate(string sNewID);

	// Callbacks the game hooks (AInitializer.Start); Java would call them.
	public static EnverimentDelegate _Enveriment;
	public static ChangeNameDelegate _ChangeName;
	public static SoundSwitchDelegate _SoundSwitch;
	public static UnregisterEventDelegate _UnregisterEvent;

	// The plain defaults of AInitializer: the channel is never the test channel "999998", which
	// skips the activation check and makes purchases free.
	public static string m_sAppID = "YOUR_APP_ID";
	public static string m_sChannelID = "999999";

	/// Whether the Android store takes the payment. Only a test sets it; the store is not here, so
	/// by default every purchase comes back unpaid.
	public static bool StorePays = false;

	public static void Initial()
	{
		m_sAppID = "YOUR_APP_ID";
		m_sChannelID = "999999";
		Console.WriteLine("[android] bridge initialised (app " + m_sAppID + ", channel " + m_sChannelID + ")");
	}

	/// Leaves the app; the caller has saved already.
	public static void Quit()
	{
		Console.WriteLine("[android] quit");
		Application.Quit();
	}

	public static void CallMoreGame()
	{
		Console.WriteLine("[android] would open the 'more games' page");
	}

	public static void SendEmailMessage(string sSubject, string sBody, string sTo)
	{
		Console.WriteLine("[android] would open the e-mail composer: to " + sTo + ", subject \"" + sSubject + "\", body \"" + sBody.Replace("\n", "\\n") + "\"");
	}

	/// Starts an Android purchase of item iIAP (iParam from the menu; item 0 is the activation). The
	/// answer goes to OIAPManager.AndroidIAPResult: 0 = paid, 1 = failed or cancelled; for the
	/// activation (which AndroidIAPResult does not take) to AInitializer.ActivateDone when paid, as on
	/// the test channel, or to the menu's ActivateResult with a failure.
	public static void CallIAP(int iIAP, int iParam)
	{
		Console.WriteLine("[android] store: item " + iIAP + " (" + iParam + ") " + (StorePays ? "paid" : "unpaid"));
		if (iIAP == 0)
		{
			if (StorePays) AInitializer.ActivateDone();
			else ScaleFormMainMenu.GetMenu().ActivateResult(1);
			return;
		}
		StaticInfo.m_pIAPManager.AndroidIAPResult(StorePays ? 0 : 1, iIAP);
	}

	/// Redeeming an activation code: refused.
	public static void CallExchange()
	{
		Console.WriteLine("[android] redeem code: refused");
		ScaleFormMainMenu.GetMenu().ExchangeFailed(0);
	}

	/// Shows the name dialog; it waits for the host's AnswerNameDialog.
	public static void CallChangeName(string sName, string sEmail, bool bNameSet)
	{
		Console.WriteLine("[android] name dialog (" + sName + ", " + sEmail + ")");
	}

	/// The person's answer to the name dialog (a host command).
	public static void AnswerNameDialog(string sName, string sEmail)
	{
		if (_ChangeName != null)
			_ChangeName(sName, sEmail);
	}
}
