// Stand-in for the SocialConnector share plugin: the share sheet is a host service, so the post is recorded (the player prints it).
using UnityEngine;

public static class SocialConnector
{
	public enum ServiceType { Twitter }

	public static void PostMessage(ServiceType type, string message, string url)
	{
		Host.Events.Add("share " + type + ": " + message + " " + url);
	}
}
