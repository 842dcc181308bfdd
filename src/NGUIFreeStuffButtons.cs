/*
 * Opens a link chosen by platform and by whether a target app is installed, using the Uri fields
 * when it is and the Web fields otherwise. On Android the install check is requested from
 * AndroidNativeUtility in Start, and its callback sets isAppInstalled and unsubscribes itself.
 * Until that answer arrives, or when no check runs, isAppInstalled stays false and the web link is
 * used.
 */
using UnityEngine;

public class NGUIFreeStuffButtons : MonoBehaviour
{
	public string AndroidWebToOpen = string.Empty;
	public string IosWebToOpen = string.Empty;
	public string AndroidUriToOpen = string.Empty;
	public string IosUriToOpen = string.Empty;
	public string SchemeiOSToTest = string.Empty;
	public string SchemeAndroidToTest = string.Empty;

	private bool isAppInstalled;

	void Start()
	{
		// The Android package check runs when the Android scheme field is filled in.
		if(SchemeAndroidToTest != string.Empty)
		{
			CheckIsPackageInstalled(SchemeAndroidToTest);
		}
	}

	public void OpenURL()
	{
		// With no network reachability, OpenURL does nothing at all.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			Debug.Log("isAppInstalled: " + isAppInstalled);
			if(isAppInstalled == true)
			{
				// Any platform other than the iPhone player, the editor included, takes the
				// Android field.
				Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? IosUriToOpen : AndroidUriToOpen);
			}
			else
			{
				Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? IosWebToOpen : AndroidWebToOpen);
			}
		}
	}

	private void CheckIsPackageInstalled(string packageId)
	{
		SA_Singleton<AndroidNativeUtility>.instance.OnPackageCheckResult += checkPackageInstalled;
		SA_Singleton<AndroidNativeUtility>.instance.CheckIsPackageInstalled(packageId);
	}

	public void checkPackageInstalled(AN_PackageCheckResult result)
	{
		// A null result leaves the previous value unchanged but still unsubscribes.
		if(result != null)
		{
			isAppInstalled = result.IsSucceeded;
		}

		SA_Singleton<AndroidNativeUtility>.instance.OnPackageCheckResult -= checkPackageInstalled;
	}
}
