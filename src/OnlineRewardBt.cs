/*
 * Shows a countdown to the next online-time coin reward and pays that reward when the button is
 * clicked. Each frame, Update compares the level saved in SaveAndLoad with
 * GameBalance.CalculateOnlineLevel to choose between a pulsing BONUS label and a timer. The click
 * handler saves the new level, restarts the timer and grants the coins.
 */
using UnityEngine;
using Data;

public class OnlineRewardBt : MonoBehaviour
{
	public UILabel OnlineTime;
	public UIButton OnlineButton;
	public TweenScale OnlineTimeScale;
    // Use this for initialization
	void Start ()
    {
        OnlineButton.onClick.Add(new EventDelegate(() =>
        {
            int level= GameBalance.CalculateOnlineLevel();
            if(level!=0)
            {
                // A computed level of 7 is saved and paid as 6.
                if(level==7)
                {
                    level=6;
                }
                SaveAndLoad.SetCurrentTimeLevel(level);
                // Resetting the claim time and OnlineTime restarts the countdown that Update
                // derives from them.
                SaveAndLoad.LastClaimTime=Time.realtimeSinceStartup;
                SaveAndLoad.OnlineTime=0;

                // Random.Range with int arguments excludes the upper bound, so the reward is at
                // least column 0 and below column 1 of the level's row.
                int coin=Random.Range(GameBalance.OnlineTimeReward[level,0],GameBalance.OnlineTimeReward[level,1]);
                SaveAndLoad.ChangeCoin(coin);
                InitiateDialogs.ShowCommon(string.Format("Received {0} coins!",coin),
            	    new EventDelegate(() => {
                	    InitiateDialogs.HideCommon();
                        InitiateDialogs.Instance.ShowContainer();
                        if(Application.loadedLevel!=0)
                        {
                            transform.parent.GetComponent<MultiBT>().SetMultiButton();
                        }
            	    }),"CONGRATULATIONS");
                
            }

        }));
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(SaveAndLoad.GetCurrentTimeLevel()<GameBalance.CalculateOnlineLevel())
        {
            OnlineTime.text="BONUS";
            OnlineTimeScale.enabled=true;
        }
        else
        {
            // The timer label is only refreshed on every 20th frame.
            if(Time.frameCount%20==0)
            {
                 // Seconds left are the time needed for the next level, plus the last claim time,
                 // minus OnlineTime, minus now; for example 300 + 100 - 0 - 250 gives 150, shown
                 // as 02:30.
                 float time=GameBalance.OnlineTimeNeed[SaveAndLoad.GetCurrentTimeLevel()+1]+SaveAndLoad.LastClaimTime-SaveAndLoad.OnlineTime-Time.realtimeSinceStartup;
                OnlineTime.text=string.Format("{0:00}:{1:00}",(int)time/60,(int)time%60);
                OnlineTimeScale.enabled=false;
            }
        }
       
	}
}
