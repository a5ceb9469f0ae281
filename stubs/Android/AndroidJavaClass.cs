// Stand-in for Unity's Android bridge (AndroidJavaClass). Only the billing class
// com.evlero.billing.BillingManager is there: it logs each call, and doBilling answers unpaid at
// once, calling back by UnitySendMessage as the Java side does.
using System;

namespace UnityEngine
{
	public class AndroidJavaClass : IDisposable
	{
		private const string Billing = "com.evlero.billing.BillingManager";
		private static readonly string[] billingMethods = { "doBilling", "init", "setLogEnable", "destroy", "moveGame" };

		/// <summary>Name of the object the billing class sends DoFail / DoSuccess to.</summary>
		public static string billingReceiver = "BillingManager";
		/// <summary>Only a test sets this: doBilling then answers paid (DoSuccess) instead of DoFail.</summary>
		public static bool billingPays;

		private readonly string className;
		private readonly bool found;

		public AndroidJavaClass(string className)
		{
			this.className = className;
			found = className == Billing;
			if (!found) Debug.LogError("AndroidJavaException: java.lang.ClassNotFoundException: " + className);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			if (!found) return;
			if (Array.IndexOf(billingMethods, methodName) < 0)
			{
				Debug.LogError("AndroidJavaException: java.lang.NoSuchMethodError: no static method " + className + "." + methodName);
				return;
			}
			Debug.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "doBilling") UnitySendMessage(billingReceiver, billingPays ? "DoSuccess" : "DoFail", "");
		}

		public void Dispose() { }

		private static void UnitySendMessage(string objectName, string methodName, string message)
		{
			GameObject receiver = GameObject.Find(objectName);
			if (receiver == null) Debug.LogError("UnitySendMessage: object " + objectName + " not found");
			else receiver.SendMessage(methodName, message);
		}
	}
}
