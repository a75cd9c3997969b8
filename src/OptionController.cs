/*
 * Keeps three on/off options in fields persisted to PlayerPrefs: sound (option_mute), the
 * unidentified setting (option_ubm) and tweet (option_tweet). CheckOptionSetting reloads the
 * stored values and calls the matching On or Off method for each. Each of those methods sets the
 * field and disables the collider of the chosen button while enabling the other one. It also
 * places a check mark beside the chosen button. OnActiveOptionPanel pauses time and opens the
 * panel. OnSetOption applies the values to the volume and to each bird under birdsFolder, saves
 * them, and resumes. OnCloseOption resumes without saving.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class OptionController : MonoBehaviour
{
    public GameObject optionButton;

    public GameObject optionPanel;

    public BoxCollider okButton;

    public BoxCollider closeButton;

    public BoxCollider seOnButton;

    public BoxCollider seOffButton;

    public GameObject seCheck;

    public BoxCollider unidentifiedOn;

    public BoxCollider unidentifiedOff;

    public GameObject ubmCheck;

    public BoxCollider tweetOnButton;

    public BoxCollider tweetOffButton;

    public GameObject tweetCheck;

    public GameObject birdsFolder;

    private ViewController vc;

    /// <summary>
    /// Holds 1 for sound on and 0 for off, and is used directly as NGUI's sound volume.
    /// </summary>
    private float option_mute;

    /// <summary>
    /// Stored as an int, while the other two options are stored as floats; passed to each bird's
    /// setUnknownOption.
    /// </summary>
    private int option_ubm;

    private float option_tweet;

    public OptionController()
    {
    }

    public virtual void Start()
    {
        // ViewController must be on the same GameObject as this component.
        vc = (ViewController)gameObject.GetComponent(typeof(ViewController));
        CheckOptionSetting();
    }

    public virtual void Update()
    {
    }

    public virtual void CheckOptionSetting()
    {
        // -1 is the fallback that marks a key that was never saved.
        option_mute = PlayerPrefs.GetFloat("option_mute", -1f);
        option_ubm = PlayerPrefs.GetInt("option_ubm", -1);
        option_tweet = PlayerPrefs.GetFloat("option_tweet", -1f);
        // A missing or positive stored value turns sound on; only a stored 0 or a negative value
        // turns it off.
        if (option_mute > 0f || option_mute == -1f)
        {
            SoundOn();
            option_mute = 1f;
        }
        else
        {
            SoundOff();
        }
        // The volume is applied on every load, including when the panel opens, before anything is
        // confirmed.
        NGUITools.soundVolume = option_mute;
        // Unlike sound and tweet, a missing key (-1) falls into the off branch, so this option
        // defaults to off.
        if (option_ubm > 0)
        {
            UnidentifyOn();
        }
        else
        {
            UnidentifyOff();
            option_ubm = 0;
        }
        if (option_tweet > 0f || option_tweet == -1f)
        {
            TweetOn();
            option_tweet = 1f;
        }
        else
        {
            TweetOff();
        }
    }

    /// <summary>
    /// A timeScale of 0 pauses time-scaled updates while the panel is open. Reloading the settings
    /// first drops any toggles left over from a visit that closed without saving.
    /// </summary>
    public virtual void OnActiveOptionPanel(GameObject e)
    {
        Time.timeScale = 0f;
        vc.enabledButtons(false);
        CheckOptionSetting();
        optionPanel.SetActive(true);
        vc.addPanelScaleTween(optionPanel);
        vc.setViewState("Option");
    }

    public virtual void OptionPanelShowed()
    {
        okButton.enabled = true;
        closeButton.enabled = true;
        okButton.gameObject.SetActive(false);
        okButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes without saving, but the fields keep any toggled values, so the GetOption methods
    /// report unsaved choices until the panel is opened again.
    /// </summary>
    public virtual void OnCloseOption(GameObject e)
    {
        okButton.enabled = false;
        closeButton.enabled = false;
        optionPanel.SetActive(false);
        vc.enabledButtons(true);
        Time.timeScale = 1f;
        vc.setViewState("Game");
    }

    public virtual void OnSetOption(GameObject e)
    {
        NGUITools.soundVolume = option_mute;
        // Every direct child of birdsFolder must have a BirdStatus component.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(birdsFolder.transform);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            Transform bird = (Transform)(current as Transform ?? RuntimeServices.Coerce(current, typeof(Transform)));
            BirdStatus status = (BirdStatus)bird.GetComponent(typeof(BirdStatus));
            UnityRuntimeServices.Update(enumerator, bird);
            status.setUnknownOption(option_ubm);
        }
        // These are the only PlayerPrefs writes in this class.
        PlayerPrefs.SetFloat("option_mute", option_mute);
        PlayerPrefs.SetInt("option_ubm", option_ubm);
        PlayerPrefs.SetFloat("option_tweet", option_tweet);
        optionPanel.SetActive(false);
        vc.enabledButtons(true);
        Time.timeScale = 1f;
        vc.setViewState("Game");
    }

    /// <summary>
    /// The chosen button's collider is disabled and the other is enabled; the check mark takes the
    /// chosen button's world position and is then shifted 40 local units left.
    /// </summary>
    public virtual void SoundOn()
    {
        option_mute = 1f;
        seOnButton.enabled = false;
        seOffButton.enabled = true;
        seCheck.transform.position = seOnButton.transform.position;
        Vector3 localPosition = seCheck.transform.localPosition;
        localPosition.x -= 40f;
        seCheck.transform.localPosition = localPosition;
        // Toggling both button objects off and on re-runs their OnDisable/OnEnable after the
        // collider change.
        seOnButton.gameObject.SetActive(false);
        seOnButton.gameObject.SetActive(true);
        seOffButton.gameObject.SetActive(false);
        seOffButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same steps as SoundOn, but it stores 0 and marks the off button.
    /// </summary>
    public virtual void SoundOff()
    {
        option_mute = 0f;
        seOnButton.enabled = true;
        seOffButton.enabled = false;
        seCheck.transform.position = seOffButton.transform.position;
        Vector3 localPosition = seCheck.transform.localPosition;
        localPosition.x -= 40f;
        seCheck.transform.localPosition = localPosition;
        seOnButton.gameObject.SetActive(false);
        seOnButton.gameObject.SetActive(true);
        seOffButton.gameObject.SetActive(false);
        seOffButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same pattern as SoundOn, applied to the unidentified buttons and check mark, storing 1.
    /// </summary>
    public virtual void UnidentifyOn()
    {
        option_ubm = 1;
        unidentifiedOn.enabled = false;
        unidentifiedOff.enabled = true;
        ubmCheck.transform.position = unidentifiedOn.transform.position;
        Vector3 localPosition = ubmCheck.transform.localPosition;
        localPosition.x -= 40f;
        ubmCheck.transform.localPosition = localPosition;
        unidentifiedOn.gameObject.SetActive(false);
        unidentifiedOn.gameObject.SetActive(true);
        unidentifiedOff.gameObject.SetActive(false);
        unidentifiedOff.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stores 0 and marks the off button of the unidentified pair.
    /// </summary>
    public virtual void UnidentifyOff()
    {
        option_ubm = 0;
        unidentifiedOn.enabled = true;
        unidentifiedOff.enabled = false;
        ubmCheck.transform.position = unidentifiedOff.transform.position;
        Vector3 localPosition = ubmCheck.transform.localPosition;
        localPosition.x -= 40f;
        ubmCheck.transform.localPosition = localPosition;
        unidentifiedOn.gameObject.SetActive(false);
        unidentifiedOn.gameObject.SetActive(true);
        unidentifiedOff.gameObject.SetActive(false);
        unidentifiedOff.gameObject.SetActive(true);
    }

    public virtual int GetOptionUBM()
    {
        return option_ubm;
    }

    /// <summary>
    /// Same pattern as SoundOn, applied to the tweet buttons, storing 1.
    /// </summary>
    public virtual void TweetOn()
    {
        option_tweet = 1f;
        tweetOnButton.enabled = false;
        tweetOffButton.enabled = true;
        tweetCheck.transform.position = tweetOnButton.transform.position;
        Vector3 localPosition = tweetCheck.transform.localPosition;
        localPosition.x -= 40f;
        tweetCheck.transform.localPosition = localPosition;
        tweetOnButton.gameObject.SetActive(false);
        tweetOnButton.gameObject.SetActive(true);
        tweetOffButton.gameObject.SetActive(false);
        tweetOffButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stores 0 and marks the tweet off button.
    /// </summary>
    public virtual void TweetOff()
    {
        option_tweet = 0f;
        tweetOnButton.enabled = true;
        tweetOffButton.enabled = false;
        tweetCheck.transform.position = tweetOffButton.transform.position;
        Vector3 localPosition = tweetCheck.transform.localPosition;
        localPosition.x -= 40f;
        tweetCheck.transform.localPosition = localPosition;
        tweetOnButton.gameObject.SetActive(false);
        tweetOnButton.gameObject.SetActive(true);
        tweetOffButton.gameObject.SetActive(false);
        tweetOffButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns the value held in memory, which can differ from the saved one after OnCloseOption.
    /// </summary>
    public virtual float GetOptionMute()
    {
        return option_mute;
    }

    public virtual float GetOptionTweet()
    {
        return option_tweet;
    }

    public virtual void Main()
    {
    }
}
