/*
 * Shows a downloaded banner sprite, and switches to the admob object when loading fails. Start
 * downloads the list at adData. The first successful download is parsed into a banner entry, and a
 * second download then fetches that entry's image, turns it into the sprite and enables the
 * collider. isFirstAccess decides whether a finished download is read as the list or as the image.
 * An error or timeout calls OnEnableAdMob, and OnLinkButton opens the chosen entry's link field.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LineStickerBanner : MonoBehaviour
{
    public string adData;

    public Material material;

    public SpriteRenderer targetSp;

    public GameObject admob;

    private string[] adImage;

    private float elapsedTime;

    private float waitTime;

    private bool isDownloading;

    private WWW www;

    private string[] banner;

    private bool isFirstAccess;

    public LineStickerBanner()
    {
        waitTime = 2.5f;
        isFirstAccess = true;
    }

    public virtual void Start()
    {
        StartCoroutine("Download", adData);
        Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Screen.width, "/"), Screen.height));
    }

    public virtual void Update()
    {
        elapsedTime += Time.deltaTime;
        // Timeout check: elapsedTime resets at each download start, so each request gets its own
        // 2.5 seconds; a request that runs out of time gives way to the ad, as an error does.
        if (elapsedTime >= waitTime && isDownloading)
        {
            StopCoroutine("Download");
            OnEnableAdMob();
        }
    }

    public virtual void ParseBannerData(string text)
    {
        var lines = text.Split(new char[1] { '\n' });
        Debug.Log(lines[0]);
        // A header line of exactly "0" ends the process here: no image is downloaded, and the
        // admob object is not shown either.
        if (!(lines[0] == "0"))
        {
            // A random line after the header line is picked; field 0 is the image URL and field 1
            // the link URL.
            banner = lines[UnityEngine.Random.Range(1, lines.Length)].Split(new char[1] { ',' });
            isFirstAccess = false;
            StartCoroutine("Download", banner[0]);
        }
    }

    public virtual IEnumerator Download(string url)
    {
        elapsedTime = 0f;
        isDownloading = true;
        www = new WWW(url);
        yield return www;
        // Cleared before the result is handled, so Update's timeout check no longer fires for this
        // finished request.
        isDownloading = false;
        if (www.error == null)
        {
            Debug.Log(RuntimeServices.op_Addition("WWW Ok!: ", www.text));
            if (isFirstAccess)
            {
                ParseBannerData(www.text);
            }
            else
            {
                collider.enabled = true;
                // Cuts a 640 by 100 region from the texture's bottom-left corner, with a
                // bottom-left pivot and 1.36 pixels per unit.
                targetSp.sprite = Sprite.Create(www.textureNonReadable, new Rect(0f, 0f, 640f, 100f), Vector2.zero, 1.36f);
                Debug.Log(targetSp.sprite.rect.width);
            }
            Debug.Log("Download finished");
        }
        else
        {
            Debug.Log(RuntimeServices.op_Addition("WWW Error: ", www.error));
            OnEnableAdMob();
        }
    }

    public virtual void OnLinkButton()
    {
        Debug.Log("SSSSSSSS");
        Application.OpenURL(banner[1]);
    }

    /// <summary>
    /// Deactivating this GameObject also stops its coroutines and its Update, so no further timeout
    /// checks run afterwards.
    /// </summary>
    public virtual void OnEnableAdMob()
    {
        isDownloading = false;
        admob.SetActive(true);
        www.Dispose();
        gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
