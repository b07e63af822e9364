/*
 * Shares a promotional text through the Android share sheet. The share starts either from a touch
 * on this object's GUITexture or from ShareButton. isProcessing keeps a second share from starting
 * while one is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShareAndRate : MonoBehaviour {
	bool isProcessing=false;
	
	void Update ()
	{
		// Only the first touch is checked. Its Began phase hides the texture, and its Ended phase
		// starts the share.
		if (Input.touches.Length > 0 && GetComponent<GUITexture>().HitTest (Input.touches[0].position)) 
		{
			if (Input.touches[0].phase == TouchPhase.Began){
				GetComponent<GUITexture>().enabled = false;
			} 
			else if (Input.touches[0].phase == TouchPhase.Ended && !isProcessing) 
			{
				StartCoroutine(ShareScreenshot());
			}
		}
	}
	
	public void ShareButton()
	{
		if (isProcessing==false) 
		{
			StartCoroutine(ShareScreenshot());
		}
	}
	
	public IEnumerator ShareScreenshot()
	{
		isProcessing = true;
		
		// wait for graphics to render
		yield return new WaitForEndOfFrame();
		
		// In the editor no Java bridge is used, so only the flag toggles. On a device, an
		// ACTION_SEND intent with plain text is launched from Unity's current activity.
		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "'Parking Doctor' is Awesome, check it out on Google Play https://play.google.com/store/apps/details?id=com.dralanex.parkingdoctor");
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		
			currentActivity.Call("startActivity", intentObject);
		}
		isProcessing = false;
	}
	
	
	}
