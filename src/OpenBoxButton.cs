/*
 * Keeps the chest button's label and pulse animation in step with the player's coins and the chest
 * price, re-reading both on enable and every frame.
 */
using UnityEngine;
using Data;

public class OpenBoxButton : MonoBehaviour
{
    public UILabel boxNumNeed;
    public UISprite numBg;
    TweenScale tw;
    void OnEnable()
    {
        if(tw==null)
        {
            // The tween is looked up once among the children and cached for later calls.
            tw=GetComponentInChildren<TweenScale>();
        }
        
        Init();
    }
    void Init()
    {
        int price=SaveAndLoad.GetChestPrice();

        if(price==0)
        {
            boxNumNeed.text="FREE";
        }
        else
        {
            // Shows coins held over price, for example 120/200.
            boxNumNeed.text=SaveAndLoad.GetCoins().ToString()+"/"+price;
        }

        if(SaveAndLoad.GetCoins()>=price)
        {
            tw.enabled=true;
        }
        else
        {
            tw.enabled=false;
        }
    }
    void Update()
    {
        Init();
    }
}
