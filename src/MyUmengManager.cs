using UnityEngine;
using Umeng;

/// <summary>
/// Singleton component that forwards play and purchase events to Umeng Analytics and writes each
/// call to the Unity log.
/// </summary>
public class MyUmengManager : MonoBehaviour {

	//key值 IOS 类型
	public static readonly string ioskey = "YOUR_UMENG_IOS_APPKEY";
	//记录Instance 为了可以让其他地方直接可以调用
	public static MyUmengManager Instance;

	void Awake()
	{
		// Only the first instance to wake is stored; a later one logs an error and returns,
		// leaving Instance pointing at the first.
		if(Instance != null)
        {
			Debug.LogError("MyUmengMng Instance != null");
			return;
        }
		Instance = this;
    }
	// Use this for initialization
	void Start () {
		//初始化友盟分析功能
		Analytics.Start();
		//开启日志 正式发布时设置为 false
		Analytics.SetLogEnabled(false);
		Debug.Log("初始化友盟分析");
	}



	/// <summary>
	/// 消费统计事件
	/// </summary>
	/// <param name="cash">现金金额</param>
	/// <param name="coins">虚拟币数量</param>
	public void AnalyticsPay(double cash, double coins)
    {
		// Every payment is reported with the App Store as its source, whatever platform the game
		// runs on.
		GA.Pay(cash, GA.PaySource.AppStore, coins);
		Debug.Log("消费统计 金额 = " + cash  + " 获得虚拟币 = " + coins);
	}

	/// <summary>
	/// 普通事件统计 直接信息
	/// </summary>
	/// <param name="eventId">事件统计ID</param>
	public void AnalyticsEvent_Common(string eventId)
    {
		Analytics.Event(eventId);
		Debug.Log("普通事件统计 ID = " + eventId);
	}


	/// <summary>
	/// 普通事件统计 带参数
	/// </summary>
	/// <param name="eventId">事件统计ID</param>
	/// <param name="value">参数</param>
	public void AnalyticsEvent_Parameter(string eventId , string value)
    {
		Analytics.Event(eventId, value);
		Debug.Log("带参数事件统计 ID = " + eventId + " 参数 = " + value);
    }

	/// <summary>
	/// 关卡事件开始统计 
	/// </summary>
	/// <param name="level">关卡描述</param>
	public void AnalyticsStartLvel(string level)
    {
		GA.StartLevel(level);
		Debug.Log("关卡开始 " + level);
    }


	/// <summary>
	/// 关卡事件失败统计
	/// </summary>
	/// <param name="level">关卡描述</param>
	public void AnalyticsFailLvel(string level)
    {
		GA.FailLevel(level);
		Debug.Log("关卡失败 " + level);
    }

	/// <summary>
	/// 关卡事件成功统计
	/// </summary>
	/// <param name="level">关卡描述</param>
	public void AnalyticsFinishLvel(string level)
    {
		GA.FinishLevel(level);
		Debug.Log("关卡完成 " + level);
    }

	/// <summary>
	/// 玩家等级的统计
	/// </summary>
	/// <param name="lv">最大关卡</param>
	public void AnalyticsLv(int lv)
    {
		// The value passed is the highest level reached, not the level currently being played.
		GA.SetUserLevel(lv);
		Debug.Log("等级统计 LV = " + lv);
    }

	/// <summary>
	/// 玩家购买道具统计
	/// </summary>
	/// <param name="itemId">道具ID</param>
	/// <param name="amount">道具数量</param>
	/// <param name="price">道具价格</param>
	public void AnalyticsBuy(string itemId , int amount, int price)
    {
		GA.Buy(itemId, amount, price);
		Debug.Log("购买了道具 道具ID = " + itemId + " 数量 = " + amount + " 价格 = " + price);
    }

	/// <summary>
	/// 玩家获得虚拟币统计
	/// </summary>
	/// <param name="coin">获得数量</param>
	/// <param name="source">玩家获得虚拟币的来源。
	/// 这个并不是真正的货币，而是游戏里边的虚拟币</param>
	public void AnalyticsBonus(int coin , GA.BonusSource source)
    {
		GA.Bonus(coin, source);
		Debug.Log("获得了虚拟币 数量 = " + coin + " 来源 = " + source);
	}
}
