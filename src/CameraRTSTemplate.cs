/*
 * Drives an RTS-style orbit camera. This object is the pivot and cameraToMove is a child pushed
 * back along local z. Each frame Update pans the pivot from swipes, smooths the zoom, and rotates
 * from swipes or keys. The camera flagged mainCamera registers itself as the static Main. Other
 * instances use FocusTo and UnFocus to take over from Main and later hand control back.
 */
using UnityEngine;

public class CameraRTSTemplate : MonoBehaviour {
    public static CameraRTSTemplate Main;

    public Vector3 followPos;
    public Camera cameraToMove;
    public Quaternion followRot;

    public bool allowPan = true;
    /// <summary>
    /// Target zoom. It is clamped to zoomMin..zoomMax and drives both the orthographic size and the
    /// child camera's distance from the pivot.
    /// </summary>
    float followZoom = 30;

    public CameraSwipeType swipeType;
    public bool mainCamera;

    float moveSpeed = 30;
    float followSpeed = 10;
    public string inputAxisX = "Mouse X";
    public string inputAxisY = "Mouse Y";

    float zoomMin = 20;
    float zoomMax = 40;

    void Awake() {
        if (mainCamera) {
            Main = this;
        }

        followPos = transform.position;
        followZoom = cameraToMove.orthographicSize;
        followRot = transform.rotation;
    }

    /// <summary>
    /// Switches control to this camera. It turns off Main's camera and controller, then places this
    /// pivot on the target with Main's rotation and a zoom of 30. Main must already be set.
    /// </summary>
    public void FocusTo(Transform to) {

        Main.cameraToMove.enabled = false;
        Main.enabled = false;
        gameObject.SetActive(true);
        followPos=transform.position = to.position;
        followRot=transform.rotation = Main.transform.rotation;
        followZoom = 30f;
    }

   public void UnFocus(){
        gameObject.SetActive(false);
        Main.cameraToMove.enabled = true;
        Main.enabled = true;
   }

    /// <summary>
    /// Gets this frame's drag as x/y scaled by deltaTime. A single moving touch takes priority over
    /// the mouse axes, and the mouse axes count only while the left button is held. With no input
    /// it returns zero.
    /// </summary>
    Vector3 GetSwipe() {
        if (Input.touchCount == 1) {
            Touch currTouch = Input.GetTouch(0);
            if (currTouch.phase == TouchPhase.Moved) {
                return new Vector3(currTouch.deltaPosition.x, currTouch.deltaPosition.y, 0) * Time.deltaTime;
            }
        }
        if (Input.GetMouseButton(0)) {
            return new Vector3(Input.GetAxis(inputAxisX), Input.GetAxis(inputAxisY), 0) * Time.deltaTime;
        }

        return Vector3.zero;
    }

    void UpdatePan() {
        if (!allowPan) {
            return;
        }
        if (swipeType == CameraSwipeType.Rotate) {
            return;
        }
        var rotation = Quaternion.Euler(0, cameraToMove.transform.eulerAngles.y, 0);
        Vector3 direction = GetSwipe();
        // Negating the drag makes the ground follow the finger. Screen x and y are mapped to world
        // x and z and turned by the camera's yaw, so panning matches the view direction.
        direction *= -moveSpeed;
        followPos += rotation * new Vector3(direction.x, 0, direction.y);
        transform.position = followPos;
    }

    /// <summary>
    /// Adds pitch and yaw directly to the current rotation. Swipes (scaled by 4000) count only when
    /// panning is off or the swipe mode is Rotate. A/S change pitch and D/F change yaw at 100
    /// degrees per second. The result is then clamped by LimitAngle.
    /// </summary>
    void UpdateRotateInstant() {
        Vector3 eulerToAdd = Vector3.zero;

        if (!allowPan || swipeType == CameraSwipeType.Rotate) {
            Vector3 direction = GetSwipe() * 4000;
            eulerToAdd += new Vector3(-direction.y, direction.x, 0);
        }

        if (Input.GetKey(KeyCode.A)) {
            eulerToAdd.x += 100;
        }
        if (Input.GetKey(KeyCode.S)) {
            eulerToAdd.x -= 100;
        }
        if (Input.GetKey(KeyCode.D)) {
            eulerToAdd.y += 100;
        }
        if (Input.GetKey(KeyCode.F)) {
            eulerToAdd.y -= 100;
        }
        Quaternion desiredRotation = transform.rotation;
        desiredRotation *= Quaternion.Euler(eulerToAdd * Time.deltaTime);
        transform.rotation = LimitAngle(desiredRotation);
    }

    /// <summary>
    /// Removes roll and clamps pitch to the range 10..80 degrees on the Euler angles Unity reports.
    /// </summary>
    Quaternion LimitAngle(Quaternion rot) {
        Vector3 rotEuler = rot.eulerAngles;
        rotEuler.z = 0;
        if (rotEuler.x < 10) {
            rotEuler.x = 10;
        }
        if(rotEuler.x>80){
            rotEuler.x = 80;
        }
        return Quaternion.Euler(rotEuler);
    }

    /// <summary>
    /// Smoothed, stepped alternative to UpdateRotateInstant. With Shift held, A/S turn yaw at 100
    /// degrees per second. Without it, each A/S press turns 45 degrees, and D/F presses tilt 45
    /// degrees. Roll is removed before the lerp toward followRot.
    /// </summary>
    void UpdateRotate() {

        if (Input.GetKey(KeyCode.LeftShift)) {

            if (Input.GetKey(KeyCode.A)) {
                followRot *= Quaternion.Euler(0, 100 * Time.deltaTime, 0);
            }
            if (Input.GetKey(KeyCode.S)) {
                followRot *= Quaternion.Euler(0, -100 * Time.deltaTime, 0);
            }
        }else{
            if (Input.GetKeyDown(KeyCode.A)) {
                followRot *= Quaternion.Euler(0, 45, 0);
            }
            if (Input.GetKeyDown(KeyCode.S)) {
                followRot *= Quaternion.Euler(0, -45, 0);
            }

        }
        if (Input.GetKeyDown(KeyCode.D)) {
            followRot *= Quaternion.Euler(-45, 0, 0);
        }
        if (Input.GetKeyDown(KeyCode.F)) {
            followRot *= Quaternion.Euler(45, 0, 0);
        }
        followRot = Quaternion.Euler(followRot.eulerAngles.x, followRot.eulerAngles.y, 0);
        transform.rotation = Quaternion.Lerp(transform.rotation, followRot, Time.deltaTime * followSpeed);
    }

    /// <summary>
    /// With two touches, returns how much their distance grew since the last frame, times
    /// deltaTime. Pinching out is positive. Otherwise it returns the scroll wheel value.
    /// </summary>
    float GetPinch() {
        if (Input.touchCount >= 2) {
            var pos1  = Input.GetTouch(0).position;
            var pos2  = Input.GetTouch(1).position;
            var zoom = Vector2.Distance(pos1, pos2) - Vector2.Distance(pos1 - Input.GetTouch(0).deltaPosition, pos2 - Input.GetTouch(1).deltaPosition); 
            return  zoom * Time.deltaTime;
        }
        return Input.GetAxis("Mouse ScrollWheel");
    }


    void UpdateZoom() {

        // The size lerps toward the previous frame's target before this frame's input changes
        // followZoom, so zoom input shows a frame later.
        cameraToMove.orthographicSize = Mathf.Lerp(cameraToMove.orthographicSize, followZoom, Time.deltaTime * followSpeed);

        // Positive pinch or scroll zooms in. Example: followZoom 30 with scroll 0.1 gives 30 + 0.1
        // * -30 = 27.
        followZoom += GetPinch() * -moveSpeed;

        if (Input.GetKey(KeyCode.Q)) {
            followZoom += Time.deltaTime * moveSpeed;
        }
        if (Input.GetKey(KeyCode.W)) {
            followZoom -= Time.deltaTime * moveSpeed;
        }

        if (followZoom < zoomMin) {
            followZoom = zoomMin;
        }
        if (followZoom > zoomMax) {
            followZoom = zoomMax;
        }

        // Zoom also moves the child camera back by followZoom, so the same value works for
        // perspective and orthographic cameras.
        cameraToMove.transform.localPosition = new Vector3(0, 0, -followZoom);

    }
    void Update() {
        UpdatePan();
        UpdateZoom();
        UpdateRotateInstant();

        if (Input.GetKeyDown(KeyCode.E)) {
            ToggleSwipeType();
        }
        // Only a focused secondary camera reacts to Escape. Main never unfocuses itself.
        if(!mainCamera && Input.GetKeyDown(KeyCode.Escape)){
            UnFocus();
        }
    }

    void ToggleSwipeType() {
        switch (swipeType) {
            case CameraSwipeType.Pan:
                swipeType = CameraSwipeType.Rotate;
                break;
            case CameraSwipeType.Rotate:
                swipeType = CameraSwipeType.Pan;
                break;
        }
    }
}
