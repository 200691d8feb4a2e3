/*
 * Debug helpers that write to the Unity console: a soft assert that only logs, and event logging
 * that prints the event ID.
 */
using UnityEngine;
using System.Collections.Generic;

namespace myUtils
{
	public static class DebugUtils
	{
		public static void Assert(bool condition,string errorMessage)
		{
			if(!condition)
				Debug.Log(errorMessage);
		}
		
		public static void LogFlurryEvent(string eventID)
		{
			string log = "Flurry Event logged: "+eventID;
			Debug.Log(log);
		}
		
		public static void LogFlurryEvent(string eventID,Dictionary<string,string> parameters)
		{
			string log = "Flurry Event logged: "+eventID;
			// Each parameter is appended on its own line as "key: value".
			foreach(KeyValuePair<string,string> pair in parameters)
			{
				log = log+"\n"+pair.Key+": "+pair.Value;
			}
			Debug.Log(log);
		}
	}
}
