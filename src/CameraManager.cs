/*
 * Moves and zooms the camera this component sits on. FixedUpdate eases the orthographic size
 * toward the value set by ChangeZoom. ObservePoint flies the camera to a world point, waits there,
 * then flies back to the local offset captured in Start. The component is disabled for the whole
 * trip, so zoom easing pauses until SetCameraOn runs at the end of the return tween.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public float speedCamera = 0.5f;

    Vector3 positionFromTarget;
    float timeDelayComeBack;

    float speedCameraTravel;

    void Start()
    {
        // The offset is captured relative to the parent, so the return trip lands on the same
        // offset however far the parent has moved in the meantime.
        positionFromTarget = this.transform.localPosition;
        // This is used as iTween's "speed" option for both legs of the trip; the default 0.5 gives
        // 12.5.
        speedCameraTravel = speedCamera * 25;
    }

    void FixedUpdate()
    {
        SwitchCameraSize();
    }

    public void ObservePoint(Vector3 _point, float _timeDelay)
    {
        timeDelayComeBack = _timeDelay;

        // Disabling the component stops FixedUpdate, so the zoom easing cannot run during the
        // tween.
        SetCameraOff();

        iTween.MoveTo(gameObject, iTween.Hash("position", _point, "speed", speedCameraTravel, "easetype", iTween.EaseType.linear, "islocal", false, "oncomplete", "GoBackToTarget"));
    }

    void GoBackToTarget()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", positionFromTarget, "speed", speedCameraTravel, "delay", timeDelayComeBack, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "SetCameraOn"));
    }

    /// <summary>
    /// Target orthographic size; it is 0 until ChangeZoom first sets it.
    /// </summary>
    float sizeCamera;

    void SwitchCameraSize()
    {
        // Steps 0.1 per fixed update and snaps once within 0.2. For example, going from 5.0 to 6.0
        // it passes 5.1, 5.2 and so on, and sets exactly 6.0 once the gap falls under 0.2.
        if (sizeCamera != camera.orthographicSize)
        {
            if (sizeCamera > camera.orthographicSize)
            {
                camera.orthographicSize += 0.1f;
            }
            else if (sizeCamera < camera.orthographicSize)
            {
                camera.orthographicSize -= 0.1f;
            }

            if (Mathf.Abs(sizeCamera - camera.orthographicSize) < 0.2f)
            {
                camera.orthographicSize = sizeCamera;
            }
        }
    }

    public void ChangeZoom(float zoomValue)
    {
        // A zoomValue of 0.6 gives a target size of 6.
        sizeCamera = zoomValue * 10;
    }

    void SetCameraOn()
    {
        this.enabled = true;
    }

    void SetCameraOff()
    {
        this.enabled = false;
    }
}
