/*
 * Checks the installed Android package's signing certificate. GetHashCode reads the first
 * signature's Java hashCode through the package manager, and IsCorrect compares it locally with a
 * fixed value. OnSignatureVerifyOnline posts the hash and the device and channel ids to a server,
 * and quits the game when the server flags the copy.
 */
using UnityEngine;
using System.Collections;

public class SignatureVerify {

	public static bool IsCorrect()
	{
		return SignatureVerify.GetHashCode () == 1037967285;
	}

	public static int GetHashCode(){
		Debuger.Log ("------------------------SignatureVerify Start------------------------------------------------");
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaObject PackageManager = currentActivity.Call<AndroidJavaObject> ("getPackageManager");
		
		string packageName = currentActivity.Call<string>("getPackageName");
		Debuger.Log ("------------------------SignatureVerify Start-----------getPackageName = "+packageName);
		
		//GET_SIGNATURES = 64;
		AndroidJavaObject packageInfo = PackageManager.Call<AndroidJavaObject> ("getPackageInfo",packageName, 64);
		AndroidJavaObject[] signatures =  packageInfo.Get<AndroidJavaObject[]>("signatures");
		Debuger.Log ("Signatures = "+signatures);
		Debuger.Log ("Signatures.Length = "+signatures.Length);
		
		// Returns -1 when the package reports no signatures; otherwise only the first signature
		// counts, so any further signing certificates are ignored.
		if (signatures != null && signatures.Length > 0) {
			int hashcode = signatures[0].Call<int>("hashCode");
			Debuger.Log ("Signatures HashCode= " + hashcode);
			Debuger.Log ("------------------------SignatureVerify End------------------------------------------------");
			return (int)hashcode;
		}
		return -1;
	}

	//用于外网验证
	public static IEnumerator OnSignatureVerifyOnline(){
		yield return null;

		Debuger.Log ("----------------OnSignatureVerifyOnline proid= "+JavaCommunication.Proid+"chnid="+
		             JavaCommunication.Chnid+"verid="+JavaCommunication.verid+"imei="+JavaCommunication.imei+
		             "imsi="+JavaCommunication.imsi+"cert="+GetHashCode().ToString());

		string url = "http://cert.game-service.example:7474/interface/cert.jsp";
		WWWForm form = new WWWForm ();
		form.AddField("proid",JavaCommunication.Proid);
		form.AddField("chnid",JavaCommunication.Chnid);
		form.AddField("verid",JavaCommunication.verid);
		form.AddField("imei",JavaCommunication.imei);
		form.AddField("imsi",JavaCommunication.imsi);
		// Each GetHashCode call repeats the whole Java lookup, once for the log line above and
		// once here.
		form.AddField("cert",GetHashCode().ToString());
		WWW w = new WWW(url,form);
		while (!w.isDone) {
			yield return null;
		}
		bool isFake = false;

		// Only a successful request whose trimmed body is exactly "0" counts as pirated; a network
		// error or any other reply lets play continue.
		if(string.IsNullOrEmpty(w.error)){
			isFake = w.text.Trim() == "0";
			Debuger.Log ("----------------OnSignatureVerifyOnline end w.text.Trim() ="+w.text.Trim());
		}
		if (isFake) {
			// Quit runs from the dialog's callback, so the game stays open until the button is
			// pressed.
			UI_TipFrame_Exit.ShowTip("提示", "您使用的是盗版游戏", (bool btn) => {
				Application.Quit();
			});
		} else {
			Debuger.Log ("验证通过");
		}
	}
}
