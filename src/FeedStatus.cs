using UnityEngine;
using System.Collections;

/// <summary>
/// On each feed button of the feed panel: the feed's price in watch points. 0 means free (never
/// locked by the price).
/// </summary>
public class FeedStatus : MonoBehaviour
{
	public int cost;
}
