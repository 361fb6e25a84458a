using UnityEngine;
using Umeng;

public class Example : MonoBehaviour {

	// Use this for initialization
	void Start () {

		//设置App Key和App Channel
		Analytics.StartWithAppKeyAndChannelId("app key", "App Store");

		//打开调试模式 
		Analytics.SetLogEnabled(true);
	
	}


	/// <summary>
	/// GUI.Button returns true only for the click event, so each press sends one call.
	/// </summary>
	void OnGUI() {
		if ( GUI.Button (new Rect (150, 100, 500, 100), "StartLevel") ) {
			//开始关卡计时 在需要使用统计的关卡开始处，调用此方法
			GA.StartLevel("your level name");
		}
		if ( GUI.Button (new Rect (150, 300, 500, 100), "FinishLevel") ) {
			//结束关卡计时 在需要使用统计的关卡结束处，调用此方法
			GA.FinishLevel("your level name");
		}
	}
	
}
