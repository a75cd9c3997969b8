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

    private float option_mute;

    private int option_ubm;

    private float option_tweet;

    public OptionController()
    {
    }

    public virtual void Start()
    {
        vc = (ViewController)(object)((Component)this).gameObject.GetComponent(typeof(ViewController));
        CheckOptionSetting();
    }

    public virtual void Update()
    {
    }

    public virtual void CheckOptionSetting()
    {
        // -1 means never saved; sound and tweet then default to on, while the unknown-bird option
        // defaults to off.
        option_mute = PlayerPrefs.GetFloat("option_mute", -1f);
        option_ubm = PlayerPrefs.GetInt("option_ubm", -1);
        option_tweet = PlayerPrefs.GetFloat("option_tweet", -1f);
        // Any positive saved value counts as on and is rounded to 1.
        if (option_mute > 0f || (double)option_mute == -1.0)
        {
            SoundOn();
            option_mute = 1f;
        }
        else
        {
            SoundOff();
        }
        // Applied at once, though OnCloseOption does not save it; OnSetOption saves it.
        NGUITools.soundVolume = option_mute;
        if (option_ubm > 0)
        {
            UnidentifyOn();
        }
        else
        {
            UnidentifyOff();
            // Saved negatives are reset to 0 so only 0 or 1 are stored.
            option_ubm = 0;
        }
        if (option_tweet > 0f || (double)option_tweet == -1.0)
        {
            TweetOn();
            option_tweet = 1f;
        }
        else
        {
            TweetOff();
        }
    }

    public virtual void OnActiveOptionPanel(GameObject e)
    {
        // Time is stopped while the panel is open; every close path has to set it back to 1.
        Time.timeScale = 0f;
        vc.enabledButtons(false);
        // Reloads the saved values so choices not saved last time are dropped from the panel.
        CheckOptionSetting();
        optionPanel.SetActive(true);
        vc.addPanelScaleTween(optionPanel);
        vc.setViewState("Option");
    }

    public virtual void OptionPanelShowed()
    {
        ((Collider)okButton).enabled = true;
        ((Collider)closeButton).enabled = true;
        ((Component)okButton).gameObject.SetActive(false);
        ((Component)okButton).gameObject.SetActive(true);
    }

    public virtual void OnCloseOption(GameObject e)
    {
        ((Collider)okButton).enabled = false;
        ((Collider)closeButton).enabled = false;
        optionPanel.SetActive(false);
        vc.enabledButtons(true);
        Time.timeScale = 1f;
        vc.setViewState("Game");
    }

    public virtual void OnSetOption(GameObject e)
    {
        NGUITools.soundVolume = option_mute;
        // Every child of birdsFolder must have a BirdStatus component or this throws.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator((object)birdsFolder.transform);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            Transform val = (Transform)(current as Transform ?? RuntimeServices.Coerce(current, typeof(Transform)));
            BirdStatus component = (BirdStatus)(object)((Component)val).GetComponent(typeof(BirdStatus));
            UnityRuntimeServices.Update(enumerator, (object)val);
            component.setUnknownOption(option_ubm);
        }
        // Only this path writes the options to PlayerPrefs.
        PlayerPrefs.SetFloat("option_mute", option_mute);
        PlayerPrefs.SetInt("option_ubm", option_ubm);
        PlayerPrefs.SetFloat("option_tweet", option_tweet);
        optionPanel.SetActive(false);
        vc.enabledButtons(true);
        Time.timeScale = 1f;
        vc.setViewState("Game");
    }

    public virtual void SoundOn()
    {
        option_mute = 1f;
        ((Collider)seOnButton).enabled = false;
        ((Collider)seOffButton).enabled = true;
        // The check mark is moved onto the chosen button, then 40 local units left of it.
        seCheck.transform.position = ((Component)seOnButton).transform.position;
        Transform transform = seCheck.transform;
        Vector3 localPosition = seCheck.transform.localPosition;
        float x = localPosition.x - 40f;
        Vector3 localPosition2 = seCheck.transform.localPosition;
        float z = localPosition2.z;
        transform.localPosition = new Vector3(x, localPosition2.y, z);
        ((Component)seOnButton).gameObject.SetActive(false);
        ((Component)seOnButton).gameObject.SetActive(true);
        ((Component)seOffButton).gameObject.SetActive(false);
        ((Component)seOffButton).gameObject.SetActive(true);
    }

    public virtual void SoundOff()
    {
        option_mute = 0f;
        ((Collider)seOnButton).enabled = true;
        ((Collider)seOffButton).enabled = false;
        // The check mark is moved onto the chosen button, then 40 local units left of it.
        seCheck.transform.position = ((Component)seOffButton).transform.position;
        Transform transform = seCheck.transform;
        Vector3 localPosition = seCheck.transform.localPosition;
        float x = localPosition.x - 40f;
        Vector3 localPosition2 = seCheck.transform.localPosition;
        float z = localPosition2.z;
        transform.localPosition = new Vector3(x, localPosition2.y, z);
        ((Component)seOnButton).gameObject.SetActive(false);
        ((Component)seOnButton).gameObject.SetActive(true);
        ((Component)seOffButton).gameObject.SetActive(false);
        ((Component)seOffButton).gameObject.SetActive(true);
    }

    public virtual void UnidentifyOn()
    {
        option_ubm = 1;
        ((Collider)unidentifiedOn).enabled = false;
        ((Collider)unidentifiedOff).enabled = true;
        // The check mark is moved onto the chosen button, then 40 local units left of it.
        ubmCheck.transform.position = ((Component)unidentifiedOn).transform.position;
        Transform transform = ubmCheck.transform;
        Vector3 localPosition = ubmCheck.transform.localPosition;
        float x = localPosition.x - 40f;
        Vector3 localPosition2 = ubmCheck.transform.localPosition;
        float z = localPosition2.z;
        transform.localPosition = new Vector3(x, localPosition2.y, z);
        ((Component)unidentifiedOn).gameObject.SetActive(false);
        ((Component)unidentifiedOn).gameObject.SetActive(true);
        ((Component)unidentifiedOff).gameObject.SetActive(false);
        ((Component)unidentifiedOff).gameObject.SetActive(true);
    }

    public virtual void UnidentifyOff()
    {
        option_ubm = 0;
        ((Collider)unidentifiedOn).enabled = true;
        ((Collider)unidentifiedOff).enabled = false;
        // The check mark is moved onto the chosen button, then 40 local units left of it.
        ubmCheck.transform.position = ((Component)unidentifiedOff).transform.position;
        Transform transform = ubmCheck.transform;
        Vector3 localPosition = ubmCheck.transform.localPosition;
        float x = localPosition.x - 40f;
        Vector3 localPosition2 = ubmCheck.transform.localPosition;
        float z = localPosition2.z;
        transform.localPosition = new Vector3(x, localPosition2.y, z);
        ((Component)unidentifiedOn).gameObject.SetActive(false);
        ((Component)unidentifiedOn).gameObject.SetActive(true);
        ((Component)unidentifiedOff).gameObject.SetActive(false);
        ((Component)unidentifiedOff).gameObject.SetActive(true);
    }

    public virtual int GetOptionUBM()
    {
        return option_ubm;
    }

    public virtual void TweetOn()
    {
        option_tweet = 1f;
        ((Collider)tweetOnButton).enabled = false;
        ((Collider)tweetOffButton).enabled = true;
        // The check mark is moved onto the chosen button, then 40 local units left of it.
        tweetCheck.transform.position = ((Component)tweetOnButton).transform.position;
        Transform transform = tweetCheck.transform;
        Vector3 localPosition = tweetCheck.transform.localPosition;
        float x = localPosition.x - 40f;
        Vector3 localPosition2 = tweetCheck.transform.localPosition;
        float z = localPosition2.z;
        transform.localPosition = new Vector3(x, localPosition2.y, z);
        ((Component)tweetOnButton).gameObject.SetActive(false);
        ((Component)tweetOnButton).gameObject.SetActive(true);
        ((Component)tweetOffButton).gameObject.SetActive(false);
        ((Component)tweetOffButton).gameObject.SetActive(true);
    }

    public virtual void TweetOff()
    {
        option_tweet = 0f;
        ((Collider)tweetOnButton).enabled = true;
        ((Collider)tweetOffButton).enabled = false;
        // The check mark is moved onto the chosen button, then 40 local units left of it.
        tweetCheck.transform.position = ((Component)tweetOffButton).transform.position;
        Transform transform = tweetCheck.transform;
        Vector3 localPosition = tweetCheck.transform.localPosition;
        float x = localPosition.x - 40f;
        Vector3 localPosition2 = tweetCheck.transform.localPosition;
        float z = localPosition2.z;
        transform.localPosition = new Vector3(x, localPosition2.y, z);
        ((Component)tweetOnButton).gameObject.SetActive(false);
        ((Component)tweetOnButton).gameObject.SetActive(true);
        ((Component)tweetOffButton).gameObject.SetActive(false);
        ((Component)tweetOffButton).gameObject.SetActive(true);
    }

    public virtual float GetOptionMute()
    {
        // 1 means sound on and 0 means off after CheckOptionSetting has run.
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
