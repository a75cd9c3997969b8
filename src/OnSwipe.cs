/*
 * Moves a horizontal strip of book pages by touch drag or by button, snapping to whole pages with
 * short TweenPosition animations. Each frame in the "Book" view, onSwipe drags the strip with the
 * first finger and activates the neighbouring page; on release, Carousel picks the target page.
 * Scroll does the same job for indicator clicks, arrow buttons and setCurrentPage. Both tweens
 * call removeTween when they finish, which refreshes the indicator and arrow buttons and clears
 * isScroll. currentPage is 1-based, bookPages and indicateButtons are 0-based, and page n rests at
 * x = -pageWidth*(n-1).
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class OnSwipe : MonoBehaviour
{
    /// <summary>
    /// One page spans the full screen width, read once in Start.
    /// </summary>
    private float pageWidth;

    public GameObject gameController;

    public GameObject indicator;

    private GameObject[] indicateButtons;

    private GameObject[] bookPages;

    private int currentPage;

    private int maxPage;

    private ViewController viewController;

    private TweenPosition tween;

    private float oldX;

    private float defX;

    private int oldPage;

    /// <summary>
    /// True while a Scroll tween is running; Carousel does nothing meanwhile, so a touch release
    /// cannot start a competing tween.
    /// </summary>
    public bool isSwipe;

    public bool isScroll;

    public GameObject buttonRight;

    public GameObject buttonLeft;

    public OnSwipe()
    {
        currentPage = 1;
        oldPage = 1;
    }

    public virtual void Start()
    {
        viewController = (ViewController)gameController.GetComponent(typeof(ViewController));
        pageWidth = Screen.width;
        bookPages = viewController.getBookPages();
        if (((GameController)gameController.GetComponent(typeof(GameController))).getEnding() == 0)
        {
            // Without an ending, the trailing pages for getExtraBirdNum() entries at 8 per page
            // are cut off, rounded up: with 20 pages and 17 entries, ceil(17/8)=3, so maxPage is
            // 17.
            maxPage = (int)(viewController.bookPages.Length - Mathf.Ceil(viewController.getExtraBirdNum() / 8f));
        }
        else
        {
            maxPage = viewController.bookPages.Length;
        }
    }

    public virtual void Update()
    {
        onSwipe();
    }

    /// <summary>
    /// Shows the right arrow whatever the current page is; the arrows are only re-evaluated in
    /// removeTween.
    /// </summary>
    public virtual void setMaxPage(int max)
    {
        maxPage = max;
        buttonRight.SetActive(true);
    }

    public virtual int getCurrentPage()
    {
        return currentPage;
    }

    /// <summary>
    /// Converts the 1-based page to the 0-based index that Scroll expects; the return value is
    /// always 0.
    /// </summary>
    public virtual int setCurrentPage(int p)
    {
        isScroll = true;
        Scroll(p - 1);
        return 0;
    }

    public virtual void setIndicateButtons(GameObject[] buttons)
    {
        indicateButtons = buttons;
    }

    public virtual void onSwipe()
    {
        if (!(viewController.getViewState() != "Book") && Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                oldX = touch.position.x;
            }
            if (touch.phase == TouchPhase.Moved)
            {
                // defX is the finger's movement since the previous Moved frame, positive when
                // moving left: going from x 300 to 290 gives 10, which shifts the strip 10 left.
                defX = oldX - touch.position.x;
                // IsSwipe rejects moves of 8 or less per frame (defX squared not over 64), so
                // those do not move the strip.
                if (IsSwipe())
                {
                    isSwipe = true;
                    Vector3 position = transform.localPosition;
                    position.x -= defX;
                    transform.localPosition = position;
                    // Dragging left reveals the next page (0-based index currentPage); dragging
                    // right reveals the previous one (index currentPage-2).
                    if (defX > 0f)
                    {
                        if (currentPage < maxPage)
                        {
                            bookPages[currentPage].SetActive(true);
                        }
                    }
                    else if (currentPage - 2 >= 0)
                    {
                        bookPages[currentPage - 2].SetActive(true);
                    }
                }
                // oldX advances even after a rejected move, so a drag slower than 8 per frame
                // never moves the strip.
                oldX = touch.position.x;
            }
            if (touch.phase == TouchPhase.Ended)
            {
                Carousel();
                isSwipe = false;
            }
        }
    }

    /// <summary>
    /// Runs on every touch release, even a tap without movement, and each call adds a tween that at
    /// least settles the strip on a page.
    /// </summary>
    public virtual void Carousel()
    {
        if (!isScroll)
        {
            oldPage = currentPage;
            tween = (TweenPosition)gameObject.AddComponent(typeof(TweenPosition));
            tween.method = UITweener.Method.EaseOut;
            tween.duration = 0.1f;
            tween.eventReceiver = gameObject;
            tween.callWhenFinished = "removeTween";
            tween.from = transform.localPosition;
            // The thresholds lie a quarter screen on each side of the current rest position. With
            // pageWidth 800 on page 3 (rest x -1600), x <= -1800 advances, x >= -1400 goes back,
            // and anything in between snaps back to -1600.
            float backThreshold = Screen.width * 0.25f - pageWidth * (currentPage - 1);
            float nextThreshold = Screen.width * -0.25f - pageWidth * (currentPage - 1);
            if (transform.localPosition.x <= nextThreshold)
            {
                currentPage++;
                tween.to = new Vector3((0f - pageWidth) * (currentPage - 1), 0f, transform.localPosition.z);
            }
            else if (transform.localPosition.x >= backThreshold)
            {
                currentPage--;
                tween.to = new Vector3((0f - pageWidth) * (currentPage - 1), 0f, transform.localPosition.z);
            }
            else
            {
                tween.to = new Vector3((0f - pageWidth) * (currentPage - 1), 0f, transform.localPosition.z);
            }
            // Going back from page 1, or forward past maxPage, is clamped so that the tween
            // returns to the first or last page.
            if (currentPage == 0)
            {
                currentPage = 1;
                tween.to = Vector3.zero;
            }
            if (currentPage == maxPage + 1)
            {
                currentPage = maxPage;
                tween.to = new Vector3(-pageWidth * (maxPage - 1), 0f, 0f);
            }
        }
    }

    public virtual bool IsSwipe()
    {
        return defX * defX > 64;
    }

    /// <summary>
    /// Destroys the finished tween. Every active indicator child then gets its collider enabled and
    /// is toggled off and on, which re-runs its OnDisable/OnEnable. After that, the current page's
    /// button has its collider disabled.
    /// </summary>
    public virtual void removeTween()
    {
        Destroy(tween);
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(indicator.transform);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            Transform indicate = (Transform)(current as Transform ?? RuntimeServices.Coerce(current, typeof(Transform)));
            if (indicate.gameObject.activeInHierarchy)
            {
                ((BoxCollider)indicate.GetComponent(typeof(BoxCollider))).enabled = true;
                UnityRuntimeServices.Update(enumerator, indicate);
                indicate.gameObject.SetActive(false);
                UnityRuntimeServices.Update(enumerator, indicate);
                indicate.gameObject.SetActive(true);
                UnityRuntimeServices.Update(enumerator, indicate);
            }
        }
        ((BoxCollider)indicateButtons[currentPage - 1].GetComponent(typeof(BoxCollider))).enabled = false;
        indicateButtons[currentPage - 1].SetActive(false);
        indicateButtons[currentPage - 1].SetActive(true);
        if (currentPage >= maxPage)
        {
            buttonRight.SetActive(false);
        }
        else
        {
            buttonRight.SetActive(true);
        }
        if (currentPage <= 1)
        {
            buttonLeft.SetActive(false);
        }
        else
        {
            buttonLeft.SetActive(true);
        }
        isScroll = false;
        // Starts an asynchronous unload of assets that are no longer referenced after the page
        // change.
        Resources.UnloadUnusedAssets();
    }

    public virtual void OnClickIndicator(GameObject e)
    {
        ((BoxCollider)e.transform.GetComponent(typeof(BoxCollider))).enabled = false;
        // The text between the first and second underscore is parsed as a 0-based page index: a
        // name like "dot_4" scrolls to page 5.
        var parts = e.name.Split(new char[1] { '_' });
        isScroll = true;
        Scroll(int.Parse(parts[1]));
    }

    public virtual void OnClickRightButton(GameObject e)
    {
        isScroll = true;
        // currentPage is 1-based, so as a 0-based index it names the next page; currentPage-2
        // names the previous one.
        Scroll(currentPage);
    }

    public virtual void OnClickLeftButton(GameObject e)
    {
        isScroll = true;
        Scroll(currentPage - 2);
    }

    public virtual void Scroll(int p)
    {
        oldPage = currentPage;
        tween = (TweenPosition)gameObject.AddComponent(typeof(TweenPosition));
        tween.method = UITweener.Method.EaseOut;
        tween.duration = 0.2f;
        tween.eventReceiver = gameObject;
        tween.callWhenFinished = "removeTween";
        tween.from = transform.localPosition;
        // When p is already the current page, the tween slides back to that page's own position.
        if (currentPage < p + 1)
        {
            currentPage = p + 1;
            tween.to = new Vector3((0f - pageWidth) * p, 0f, transform.localPosition.z);
        }
        else if (currentPage > p + 1)
        {
            currentPage = p + 1;
            tween.to = new Vector3((0f - pageWidth) * p, 0f, transform.localPosition.z);
        }
        else
        {
            tween.to = new Vector3((0f - pageWidth) * p, 0f, transform.localPosition.z);
        }
        // Only the target page is activated so it shows during the slide; pages passed over stay
        // as they are, and this class never deactivates pages.
        bookPages[p].SetActive(true);
    }

    public virtual void Main()
    {
    }
}
