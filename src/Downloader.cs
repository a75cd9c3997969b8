using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Downloads a file (the wallpaper) and saves it under Application.persistentDataPath with the
/// URL's file name. A failure is printed and nothing is saved.
/// </summary>
public static class Downloader
{
	public static IEnumerator Download(string url)
	{
		WWW www = new WWW(url);
		while (!www.isDone)
			yield return null;
		if (!string.IsNullOrEmpty(www.error)) {
			MonoBehaviour.print("Download error: " + www.error);
		} else {
			string file = Path.GetFileName(new Uri(url).AbsolutePath);
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, file), www.bytes);
		}
		www.Dispose();
	}
}
