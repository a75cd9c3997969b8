// Stand-in for the SocialConnector share plugin: the share sheet is a host service, so the post is printed and recorded.
using System;
using UnityEngine;

public static class SocialConnector
{
	public enum ServiceType { Twitter }

	public static void PostMessage(ServiceType type, string message, string url)
	{
		string line = "share " + type + ": " + message + " " + url;
		Console.WriteLine(line);
		Host.Events.Add(line);
	}
}
