/*
 * Singleton that writes log lines prefixed with a class name while openLog is true.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class LogManager : Singleton<LogManager> {
	private bool openLog = true;

    public void DebugLog(string className, string pContent) {
		if (openLog) {
			Debug.Log (className + ":" + pContent);
		}
    }
}
