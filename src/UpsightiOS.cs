using UnityEngine;
using SimpleJSON;

#if UNITY_IOS && !UNITY_EDITOR
	using XiPah;
#endif

public enum UpsightLoggerLevel
{
	Off = -1,
	Critical = 0,
	Error = 1,
	Warning = 2,
	Info = 3,
	Debug = 4,
	Verbose = 5
}

public enum UpsightPurchaseResolution
{
	Buy = 0,
	Cancel = 1,
	Fraud = 2,
	Refund = 3
}
