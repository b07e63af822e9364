/*
 * Checks that the car leaves the lap markers in order, using shared Globals counters, and flags
 * wrong-way driving when a marker is left out of sequence.
 */
using UnityEngine;

public class LapCheckMarker : MonoBehaviour 
{

	
	public int WrongDirection;
	
	public int MarkerNumber=1;
	
	
	void OnTriggerExit(Collider car)
	{
		
		if(car.tag=="Body")
		{
		
		if(MarkerNumber==Globals.NextMarker && WrongDirection==0)
		{
		Globals.NextMarker+=1;
		Globals.WrongWay=0;
		WrongDirection=0;
		Globals.WrongWayCorrected=0;
		Globals.MarkersHit=MarkerNumber;
		}
		
		else if(Globals.WrongWay==0 && Globals.WrongWayCorrected==0)
		{
			Globals.WrongWay=1;
			WrongDirection=1;
		}
			
		else if(WrongDirection==1)
		{
			Globals.WrongWayCorrected=1;
			WrongDirection=0;
			Globals.WrongWay=0;
		}	
		
		else if(Globals.WrongWay==1)
		{
			Globals.WrongWay=1;
			WrongDirection=1;
		}	
		
		}
	
	}
	
	void Update()
	{
	if(Globals.WrongWay==0)
	{
		WrongDirection=0;
	}	
	
	}
	
}
