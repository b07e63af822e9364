using UnityEngine;

public class RateMe : MonoBehaviour {
	
	public void RateButton()
	{
		
		#if UNITY_ANDROID
		   	Application.OpenURL ("market://details?id=com.dralanex.parkingdoctor");
				
		#else
		   	Application.OpenURL ("market://details?id=com.dralanex.parkingdoctor");
		#endif
			
	}
}
