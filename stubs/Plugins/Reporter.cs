// Stand-in for the Unity Logs Viewer's Reporter component; not its code.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
	public List<string> logs = new List<string>();
	int drawn;

	public void Add(string line) { logs.Add(line); }

	public void OnGUIDraw()
	{
		for (; drawn < logs.Count; drawn++) Console.WriteLine("reporter " + logs[drawn]);
	}
}
