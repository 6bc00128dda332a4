/*
 * Fits the camera's viewport to the TargetRatioXY aspect by shrinking and centring its rect, with
 * bars top and bottom on narrower windows and left and right on wider ones. CheckResRatio computes
 * scaleHeight, which SetResRatioLetterbox then reads, so it must run first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CameraLetterBoxScript : MonoBehaviour
{
    public Vector2 TargetRatioXY = new Vector2(16f, 9f);
    public bool CheckInOnEnable = false;
    public bool CheckInUpdate = false;
    

    private Camera thisCamera;
    private float targetAspect;
    private float windowAspect;
    private float scaleHeight;
    private float lastScaleHeight ;
    bool isLetterboxed;
    bool isPillarboxed;

    void Awake() {
        thisCamera = GetComponent<Camera>();
    }

    void Start()
    {
        CheckResRatio();
        SetResRatioLetterbox();
    }

    
    private void OnEnable()
    {
        if (CheckInOnEnable) 
        {
            CheckResRatio();
            SetResRatioLetterbox();
        }
    }

    void Update()
    {
        if( CheckInUpdate )
        {
            CheckResRatio();
            // lastScaleHeight starts at 0, so the first checked frame always applies the rect;
            // after that, the rect is reapplied only when the ratio changes.
            if( lastScaleHeight != scaleHeight) {
                SetResRatioLetterbox();
            }
            lastScaleHeight = scaleHeight;
        }
    }

    private void CheckResRatio()
    {
        targetAspect = TargetRatioXY.x / TargetRatioXY.y;
        windowAspect = (float)Screen.width / (float)Screen.height;
        // For a 4:3 window and a 16:9 target, 1.333 / 1.778 gives 0.75, so the viewport height
        // becomes 0.75 with y at 0.125.
        scaleHeight = windowAspect / targetAspect;
    }

    private void SetResRatioLetterbox()
    {
        // if it is too tall...  add padding at bottom and top
        if ( scaleHeight < 1.0f || (isLetterboxed && scaleHeight <= 1.0f))
        {
            Rect rect = thisCamera.rect;
            rect.width = 1.0f;
            rect.height = scaleHeight;
            rect.x = 0;
            rect.y = (1.0f - scaleHeight) / 2.0f;
            thisCamera.rect = rect;
            isLetterboxed = true;
            isPillarboxed = false;
        }
        // if it is too wide...  add padding at left and right
        else if ( scaleHeight > 1.0f || isPillarboxed)
        {
            // For a 21:9 window, scaleHeight is 1.3125, so the width is about 0.762 and x is about
            // 0.119.
            float scaleWidth = 1.0f / scaleHeight;
            Rect rect = thisCamera.rect;
            rect.width = scaleWidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scaleWidth) / 2.0f;
            rect.y = 0;
            thisCamera.rect = rect;
            isPillarboxed = true;
            isLetterboxed = false;
        }
        else
        {
            // This is reached only when scaleHeight is exactly 1 and no bars were set, so the rect
            // is left unchanged.
            isLetterboxed = false;
            isPillarboxed = false;
        }
    }

    
}
