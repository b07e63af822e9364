/*
 * Settles the end-of-race payout and the results screen. Start turns the inspector's minute,
 * second and millisecond fields into medal time limits. Once Globals.RaceStarted reaches 2, Update
 * cuts PrizeFund for a non-winning finish and for a silver or bronze medal, applying each cut
 * once. It then starts DisplayPanel, which after 1.5 seconds shows the panel and credits the
 * reduced fund to the stored cash. From 4 seconds on, CountCashPrize moves the fund one unit at a
 * time into the displayed total, so the total visibly counts up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class ResultsManager : MonoBehaviour {
		
	public GameObject ResultsPanel;
	public TimeSpan TargetTime;
	public GameObject RaceManager;
	public int GoldMinutes;
	public int GoldSeconds;
	public int GoldMilliseconds;
	
	public int SilverMinutes;
	public int SilverSeconds;
	public int SilverMilliseconds;
	
	public int BronzeMinutes;
	public int BronzeSeconds;
	public int BronzeMilliseconds;
	
	public int NoMedalMinutes;
	public int NoMedalSeconds;
	public int NoMedalMilliseconds;
	
	public int PrizeFund=1000;
	
	public string Medal=("Bronze");
	
	
	public TimeSpan GoldMedal;
	public TimeSpan SilverMedal;
	public TimeSpan BronzeMedal;
	public TimeSpan NoMedal;
	
	public Sprite GoldMedalImage;
	public Sprite SilverMedalImage;
	public Sprite BronzeMedalImage;
	public Sprite NoMedalImage;
	
	public Text ResultsHeadingTitle;
	public Text FastestLapTimeText;
	public TimeSpan FastestLapTime;
	
	public Text BestLapTimeText;
	public TimeSpan BestLapTime;
	
	
	public GameObject MedalAwarded;
	
	
	public Text PrizeFundText;
	public Text TotalCash;
	
	public GameObject PauseButton;
	
	/// <summary>
	/// Guards the counting sound so that it starts on the first tick only.
	/// </summary>
	private int soundonce;
	
	public GameObject CheckPosition;
	/// <summary>
	/// These latch flags keep each deduction from repeating on later frames.
	/// </summary>
	private int MinusOnceOnly;
	private int MinusforAwards;
	
	/// <summary>
	/// Displayed cash: it starts at the balance before the payout and rises one unit per tick,
	/// while the stored balance already holds the full prize.
	/// </summary>
	private int CashTemp;
	
	public bool ClearPrefs;
	
	private int DoOnce;
	
	

	void Start () 
	{
		// Wipes every saved key, including cash, unlocks and best times, before anything else
		// reads them.
		if(ClearPrefs==true)
		{
			PlayerPrefs.DeleteAll();
		}
	
		GoldMedal=new TimeSpan(0,0,GoldMinutes,GoldSeconds,GoldMilliseconds);
		SilverMedal=new TimeSpan(0,0,SilverMinutes,SilverSeconds,SilverMilliseconds);
		BronzeMedal=new TimeSpan(0,0,BronzeMinutes,BronzeSeconds,BronzeMilliseconds);
		NoMedal=new TimeSpan(0,0,NoMedalMinutes,NoMedalSeconds,NoMedalMilliseconds);
	
	}
	
	
	void Update () 
	{
	
		if(Globals.RaceStarted==2)
		{
			
			// Only levels named Race1 to Race7 take the 300 deduction for not finishing first.
			// Math.Max keeps the fund from going below zero.
			if(CheckPosition.GetComponent<CheckPosition>().FinalPosition>=2 && MinusOnceOnly==0 && RaceManager.GetComponent<RaceManager>().LevelName== "Race1" || CheckPosition.GetComponent<CheckPosition>().FinalPosition>=2 && MinusOnceOnly==0 && RaceManager.GetComponent<RaceManager>().LevelName== "Race2" || CheckPosition.GetComponent<CheckPosition>().FinalPosition>=2 && MinusOnceOnly==0 && RaceManager.GetComponent<RaceManager>().LevelName== "Race3" || CheckPosition.GetComponent<CheckPosition>().FinalPosition>=2 && MinusOnceOnly==0 && RaceManager.GetComponent<RaceManager>().LevelName== "Race4" || CheckPosition.GetComponent<CheckPosition>().FinalPosition>=2 && MinusOnceOnly==0 && RaceManager.GetComponent<RaceManager>().LevelName== "Race5" || CheckPosition.GetComponent<CheckPosition>().FinalPosition>=2 && MinusOnceOnly==0 && RaceManager.GetComponent<RaceManager>().LevelName== "Race6" || CheckPosition.GetComponent<CheckPosition>().FinalPosition>=2 && MinusOnceOnly==0 && RaceManager.GetComponent<RaceManager>().LevelName== "Race7")
			{
				MinusOnceOnly=1;
				PrizeFund=Math.Max(PrizeFund-300,0);
			}
		
			// Starts on the first finished frame only: DisplayPanel sets DoOnce as it starts, so the
			// cash count is scheduled once.
			if(DoOnce==0)
			{
				StartCoroutine(DisplayPanel());
				InvokeRepeating("CountCashPrize",4.0f,0.3f);
			}
		}		
		
		
		FastestLapTime=Globals.FastestLap;
		
		// Milliseconds/100 gives tenths, so a lap of 1 min 5.43 s shows as 1:05:4.
		FastestLapTimeText.text= string.Format("{0:D1}:{1:D2}:{2:D1}",FastestLapTime.Minutes,FastestLapTime.Seconds,FastestLapTime.Milliseconds/100);
		
		BestLapTimeText.text=PlayerPrefs.GetInt("BestMinutes" + RaceManager.GetComponent<RaceManager>().LevelName).ToString("0") + ":" + PlayerPrefs.GetInt("BestSeconds" + RaceManager.GetComponent<RaceManager>().LevelName).ToString("00") + ":" + PlayerPrefs.GetInt("BestMilliseconds" + RaceManager.GetComponent<RaceManager>().LevelName).ToString("0");
		
		TotalCash.text= "= $" +CashTemp.ToString();
		PrizeFundText.text= "$" +PrizeFund.ToString();
		
		if(Globals.RaceStarted==2)
		{
		
		// This block runs every frame after the finish and rewrites the medal key each time.
		// Silver covers times strictly between the gold and bronze limits. Example: a fund of 1000
		// with second place in Race3 and a bronze gives 1000-300 = 700, then 700-800, which is
		// clamped to 0.
		if(FastestLapTime<=GoldMedal)
		{
			MedalAwarded.GetComponent<Image>().sprite=GoldMedalImage;

			PlayerPrefs.SetString("Medal" + RaceManager.GetComponent<RaceManager>().LevelName, "Gold");
		}
		
		else if(FastestLapTime>GoldMedal && FastestLapTime<BronzeMedal)
		{
			MedalAwarded.GetComponent<Image>().sprite=SilverMedalImage;
		
			PlayerPrefs.SetString("Medal" + RaceManager.GetComponent<RaceManager>().LevelName, "Silver");
			
			if(MinusforAwards==0)
			{
				MinusforAwards=1;
				PrizeFund=Math.Max(PrizeFund-500,0);
			}
		}
		
		else if(FastestLapTime>=BronzeMedal)
		{
			MedalAwarded.GetComponent<Image>().sprite=BronzeMedalImage;
		
			PlayerPrefs.SetString("Medal" + RaceManager.GetComponent<RaceManager>().LevelName, "Bronze");
			
			if(MinusforAwards==0)
			{
				MinusforAwards=1;
				PrizeFund=Math.Max(PrizeFund-800,0);
			}
		}
		
		}
	
	}
	
	IEnumerator DisplayPanel()
	{
		if(DoOnce==0)
		{
			DoOnce=1;
			AdmobAd.Instance().LoadInterstitialAd();
			yield return new WaitForSeconds(1.5f);
			PlayerPrefs.SetInt("LevelCompleted" + RaceManager.GetComponent<RaceManager>().LevelName,1);
			PauseButton.SetActive(false);
			ResultsPanel.SetActive(true);
			// Reads the old balance before the credit, so the count-up starts from it. Both
			// deductions were already applied in Update during the 1.5 s wait.
			CashTemp=PlayerPrefs.GetInt("Cash");
		
			PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash") + PrizeFund);
		}
	}

	void CountCashPrize()
	{
		if(PrizeFund>0)
		{
		PrizeFund-=1;
		CashTemp+=1;
			if(soundonce==0)
			{
				soundonce=1;
				GetComponent<AudioSource>().Play();
			}
		}
		// A fund already at 0 stops on the first tick. CancelInvoke ends every repeating call on
		// this component.
		if(PrizeFund==0)
		{
		GetComponent<AudioSource>().Stop();
		CancelInvoke();
		}
	}


}
