/*
 * Turns a click on a bird into a capture or a scare, depending on the view state and on the value
 * BirdInventory holds for that bird's type. Update calls only OnClick, which raycasts from the
 * main camera, or the current camera if there is no main one, and acts on objects tagged Bird.
 * OnTouch sends a Capture message to whatever the first touch hits.
 */
using System;
using UnityEngine;

[Serializable]
public class OnTouchEvent : MonoBehaviour {

    public ViewController viewController;
    public GameObject[] flyAwayPos;
    private OnShakeEvent onShakeEvent;
    private float touchTime;

	// Use this for initialization
	void Start () {
        viewController = (ViewController)gameObject.GetComponent(typeof(ViewController));
        onShakeEvent = (OnShakeEvent)gameObject.GetComponent(typeof(OnShakeEvent));
	}
	
	// Update is called once per frame
    void Update() {
        OnClick();
	}

	public void OnTouch(){
        if (Input.touchCount <= 0)
            return;

        // Only the first finger is read, and only in the frame its touch begins.
        Touch touch = Input.GetTouch(0);

        if (touch.phase == TouchPhase.Began) {
            Vector2 fingerPos = touch.position;
            RaycastHit hit = new RaycastHit();
             

            Ray myRay;
            if (Camera.main == null)
                 myRay = Camera.current.ScreenPointToRay(fingerPos);
            else
                 myRay = Camera.main.ScreenPointToRay(fingerPos);

            if (Physics.Raycast(myRay, out hit)) {
                // SendMessage with default options logs an error if the hit object has no Capture
                // receiver.
                hit.transform.gameObject.SendMessage("Capture");
            }	
        }
			
	}
	
	public void OnClick(){
        if (Input.GetMouseButtonDown(0)) {
            Vector2 mousePos = Input.mousePosition;
            RaycastHit hit = new RaycastHit();


            Ray myRay;
            GameController gc = null;
            if (Camera.main == null)
                myRay = Camera.current.ScreenPointToRay(mousePos);
            else
                myRay = Camera.main.ScreenPointToRay(mousePos);

            if (Physics.Raycast(myRay, out hit)) {
                print(viewController.getViewState());
                if (hit.transform.gameObject.tag == "Bird") {
                    BirdStatus bs = (BirdStatus)hit.transform.GetComponent(typeof(BirdStatus));
                    if (viewController.getViewState() == "Game") {
 
                    BirdInventory bi = (BirdInventory)GetComponent(typeof(BirdInventory));
                    // Birds whose inventory value is above 1 are not captured again: taps less
                    // than 3 seconds apart scare every bird through OnShakeEvent, and otherwise
                    // only the tapped bird flies off. touchTime starts at 0, so a first tap within
                    // 3 seconds of level load already counts as a quick repeat.
                    if (bi.getBirdValue(bs.birdType) > 1) {
                           float gt = Time.timeSinceLevelLoad - touchTime;
                           touchTime = Time.timeSinceLevelLoad;
                            if (gt < 3) {
                                onShakeEvent.shakeEvent();
                            } else {
                                gc = (GameController)gameObject.GetComponent(typeof(GameController));
                                gc.setFlyAwayPos(flyAwayPos[UnityEngine.Random.Range(0, 2)].transform.position);
                                bs.setShaked(true);
                            }
						}else{
							// Otherwise the bird is captured: the inventory is updated, a
							// PlayCaptureSE message goes to this GameObject, then the capture view
							// opens.
							bi.birdCapture(bs.birdType);
							gameObject.SendMessage("PlayCaptureSE");
							viewController.OnBirdCapture(hit.transform.gameObject, bs.birdName,bs.engName);
						}
                    } else if ((viewController.getViewState() == "TutorialBack")&&(hit.transform.gameObject.name == "Passer_montanus_T_0")) {
                        // In the TutorialBack view only the object with that exact name reacts,
                        // and it just flies away.
                        gc = (GameController)gameObject.GetComponent(typeof(GameController));
                        gc.setFlyAwayPos(flyAwayPos[UnityEngine.Random.Range(0, 2)].transform.position);
                        bs.setShaked(true);
                    }
                }
            }
        }
		

	}
}
