// Stand-in for the Android activity (AndroidJavaClass/AndroidJavaObject): the in-app store and the push key, answering by UnitySendMessage on later frames.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		readonly string m_ClassName;

		internal AndroidJavaObject(string className)
		{
			m_ClassName = className;
		}

		void Log(string call, object[] args)
		{
			Debug.Log("[android] " + m_ClassName + "." + call + "(" + string.Join(", ", args) + ")");
		}

		public void Call(string methodName, params object[] args)
		{
			Log(methodName, args);
			if (methodName == "BuyInAppItem")
				AndroidStore.Buy((string)args[0]);
			else if (methodName == "runOnUiThread")
				DeviceLoop.Post(() => ((AndroidJavaRunnable)args[0])());
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Log(methodName, args);
			return default(T);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Log(methodName, args);
		}

		// The push plug-in's "register" gives the device's push key.
		public T CallStatic<T>(string methodName, params object[] args)
		{
			Log(methodName, args);
			if (methodName == "register")
				return (T)(object)AndroidStore.PushKey;
			return default(T);
		}

		// "currentActivity": the activity, whose store then sends the product prices.
		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("[android] " + m_ClassName + "." + fieldName);
			if (fieldName != "currentActivity")
				return default(T);
			AndroidStore.SendPrices();
			return (T)(object)new AndroidJavaObject("currentActivity");
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	// The activity's in-app store. It answers unpaid (IABFailed) unless a test set the next purchase paid.
	public static class AndroidStore
	{
		// The objects the activity sends its answers to, by name (the engine's UnitySendMessage).
		public const string Receiver = "SceneMgr";

		public const string NameTagReceiver = "Member3D";

		public const string PushKey = "stand-in-push-key";

		// The products in the order of the price answer (SceneMgr.ReceiveProductPrice) and their prices.
		public static readonly string[] Products = { "rcash_001", "rcash_002", "rcash_003", "rcash_004", "rcash_005", "rcash_006", "rcash_007", "cospack_001", "cospack_002", "cospack_003", "cospack_004", "cospack_005", "cospack_006", "cospack_007", "cospack_008", "nametag_001" };

		public static readonly string[] Prices = { "$0.99", "$4.99", "$9.99", "$19.99", "$29.99", "$49.99", "$99.99", "$2.99", "$2.99", "$2.99", "$2.99", "$4.99", "$4.99", "$4.99", "$4.99", "$1.99" };

		static string s_NextPaid;

		// For a test's own call only: the next purchase is paid, answered with "signature&purchaseData".
		public static void SetNextPurchasePaid(string signature, string purchaseData)
		{
			s_NextPaid = signature + "&" + purchaseData;
		}

		internal static void SendPrices()
		{
			string prices = string.Join("&", Prices);
			DeviceLoop.Post(() => Send(Receiver, "ReceiveProductPrice", prices));
		}

		internal static void Buy(string product)
		{
			string paid = s_NextPaid;
			s_NextPaid = null;
			DeviceLoop.Post(() =>
			{
				if (paid == null || Array.IndexOf(Products, product) < 0)
					Send(Receiver, "IABFailed", product);
				else if (product == "nametag_001")
					Send(NameTagReceiver, "SuccessBuyUpgrade", paid);
				else
					Send(Receiver, "RPointBuySuccess", paid);
			});
		}

		static void Send(string objectName, string method, string arg)
		{
			Debug.Log("[android] UnitySendMessage " + objectName + "." + method + "(" + arg + ")");
			GameObject go = GameObject.Find(objectName);
			if (go == null)
				Debug.LogWarning("[android] no object " + objectName + " for " + method);
			else
				go.SendMessage(method, arg);
		}
	}
}
