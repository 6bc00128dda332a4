using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Rewired;
using MoreMountains.Tools;

namespace TelraVan
{
/// <summary>
/// Fades an image in, holds it, fades it out, and if this is the main controller loads scene 1 once
/// it has faded out.
/// </summary>
public class SplashScreenScript : MonoBehaviour
{

    private Image ThisImage;
    public Image MainImage;
    public TextMeshProUGUI TMPToLoad;
    public GameObject TelraVanSprite;
    public GameObject LoadingAnimGO;
    public Image LoadingProgressBarImage;
    public Animator LoadingAnimator;

    public CanvasGroup LoadingCanvasGroup;
    public float TimeToWaitForTMP = 1.0f;
    private float fillTargetLoadingBar;
    
    private bool hasImage;

    public bool IsMainController;
    
    public float StartDelay;
    public float FadeSpeed = 1.0f;
    public float StayTime = 2.0f;
    public bool CanFadeOut;
    private AsyncOperation ASO;
    
    //Private Bools and Checks
    private bool hasFadedIn;
    private bool hasStartedStay;
    private float currentStartDelay;
    private bool FadeOut;
    private bool hasFadedOut;

    // Use this for initialization
    void Awake()
    {
	    //check to see if we're an Image (UI obhject)
	    if (gameObject.GetComponent<Image>() != null)
	    {
		    ThisImage = gameObject.GetComponent<Image>();
		    hasImage = true;
	    }
	    else
	    {
		    hasImage = false;
	    }

	    Cursor.visible = false;
    }

    private void OnEnable()
    {
	    LoadingAnimGO.SetActive(false);
	    
	    if (hasImage)
	    {
		    // Starts invisible so the fade-in begins at alpha 0.
		    ThisImage.color = new Color(ThisImage.color.r, ThisImage.color.g, ThisImage.color.b, 0.0f);
		    if (IsMainController && TelraVanSprite != null)
		    {
			    TelraVanSprite.SetActive(false);
		    }
	    }

	    if (IsMainController)
	    {
		    // The loading animation shows 2.4 real seconds after enabling, so a slow splash still
		    // shows progress.
		    StartCoroutine(ShowLoadingAnimCo());
	    }
    }

    // Use this for initialization
    void Start()
    {
	    if (MainImage != null)
	    {
		    MainImage.color = new Color(MainImage.color.r, MainImage.color.g, MainImage.color.b, 0.0f);
	    }

	    if (TMPToLoad != null)
	    {
		    TMPToLoad.gameObject.SetActive(false);
		    // Stops a previous run first so a second Start cannot show the text twice.
		    StopCoroutine(LoadTMPCo());
		    StartCoroutine(LoadTMPCo());
	    }
    }
    
    
    // Update is called once per frame
    void Update ()
    {
	    // With no target set the bar is held empty; the load coroutine sets fillAmount directly.
	    if (fillTargetLoadingBar > 0)
	    {
		    LoadingProgressBarImage.fillAmount = MMMaths.Approach(LoadingProgressBarImage.fillAmount, fillTargetLoadingBar, Time.deltaTime * 1.0f);
	    }
	    else
	    {
		    LoadingProgressBarImage.fillAmount = 0;
	    }


	    //if the loading bar isn't filled, check if splash (not controller splash) screen has played full animation
	    if (!hasFadedIn)
	    {
		    //if splashscreen delay hasn't yet passed, add time until delay is reached
		    if (currentStartDelay < StartDelay)
		    {
			    currentStartDelay += Time.deltaTime;
		    }
		    else //if initial delay has passed, add opacity to image (incase its an image) or main layer image until its fully opaque
		    {
			    if (hasImage)
			    {
				    //if the image is not fully visible, keep adding opacity
				    if (ThisImage.color.a < 1.0f)
				    {
					    // Alpha rises by FadeSpeed per second; with FadeSpeed 1 the fade-in takes
					    // about one second.
					    ThisImage.color = new Color(ThisImage.color.r, ThisImage.color.g, ThisImage.color.b,
						    ThisImage.color.a + Time.deltaTime * FadeSpeed);
				    }
				    else
				    {
					    hasFadedIn = true;

					    if (IsMainController && TelraVanSprite != null)
					    {
						    TelraVanSprite.SetActive(true);
					    }
				    }
			    }
			    else
			    {
				    //if the image is not fully visible, keep adding opacity
				    if (MainImage.color.a < 1.0f)
				    {
					    MainImage.color = new Color(MainImage.color.r, MainImage.color.g, MainImage.color.b,
						    MainImage.color.a + Time.deltaTime * FadeSpeed);
				    }
				    else
				    {
					    hasFadedIn = true;
				    }
			    }
		    }

	    }
	    else //if the image has faded in, if its the controller and not a splashscreen dont wait so long, possibly wait an extra second for animation/images to fully load/display
	    {
		    // The flag makes StayOnCo start once; it then raises FadeOut after 2.4 real seconds.
		    if (!hasStartedStay)
		    {
			    StopCoroutine(StayOnCo());
			    StartCoroutine(StayOnCo());
			    hasStartedStay = true;
		    }


	    }

	    if (CanFadeOut)
	    {
		    if (FadeOut && !hasFadedOut)
		    {
			    if (currentStartDelay < StartDelay)
			    {
				    currentStartDelay += Time.deltaTime;
			    }
			    else //if initial delay has passed, reduce opacity of image (incase its an image) or main layer image until its fully transparent
			    {
				    if (hasImage)
				    {
					    //if the image is still visible, keep removing opacity
					    if (ThisImage.color.a > 0.0f)
					    {
						    // Fades out four times faster than it faded in: about 0.25 s at
						    // FadeSpeed 1.
						    ThisImage.color = new Color(ThisImage.color.r, ThisImage.color.g, ThisImage.color.b,
							    ThisImage.color.a - Time.deltaTime * (FadeSpeed*4.0f));
					    }
					    else
					    {
						    // StayTime is shortened tenfold once the fade-out ends, e.g. 2 s
						    // becomes 0.2 s.
						    StayTime = StayTime / 10.0f;

						    hasFadedOut = true;
						    // A second StayOnCo now sees hasFadedOut and loads the level.
						    StopCoroutine(StayOnCo());
						    StartCoroutine(StayOnCo());
					    }
				    }
				    else
				    {
					    //if the image is still visible, keep removing opacity
					    if (MainImage.color.a > 0.0f)
					    {
						    MainImage.color = new Color(MainImage.color.r, MainImage.color.g, MainImage.color.b,
							    MainImage.color.a - Time.deltaTime * (FadeSpeed*4.0f));
					    }
					    else
					    {
						    StayTime = StayTime / 10.0f;

						    hasFadedOut = true;
						    StopCoroutine(StayOnCo());
						    StartCoroutine(StayOnCo());
					    }
				    }
			    }

		    }
	    }
	    else
	    {
		    if (FadeOut && !hasFadedOut)
		    {
			    // Without a fade-out the delay counts as spent and the level loads straight away.
			    currentStartDelay = StartDelay;
			    StayTime = StayTime / 10.0f;

			    hasFadedOut = true;
			    StopCoroutine(StayOnCo());
			    StartCoroutine(StayOnCo());
		    }
	    }
    }

    
    IEnumerator LoadTMPCo()
    {
	    if (TMPToLoad != null)
	    {
		    yield return new WaitForSecondsRealtime(TimeToWaitForTMP);
	    
		    TMPToLoad.gameObject.SetActive(true);
	    }
    }
    
    IEnumerator ShowLoadingAnimCo()
    {
	    yield return new WaitForSecondsRealtime(2.4f);
	    if (LoadingAnimGO != null)
	    {
		    if (LoadingAnimGO.activeSelf == false)
		    {
			    LoadingAnimGO.SetActive(true);
			    Debug.Log("Loading On!");
		    }
	    }
    }

    /// <summary>
    /// Uses real time, so a Time.timeScale of 0 does not hold up the splash.
    /// </summary>
    IEnumerator StayOnCo()
    {
	    yield return new WaitForSecondsRealtime(2.4f);

	    if (hasFadedOut)
	    {
		    //load scene
		    if (IsMainController)
		    {
			    LoadLevelASync(TheBrain.StartMenuSceneNumber);
		    }
	    }
	    else
	    {
		    FadeOut = true;
	    }
    }

    public void LoadLevelASync(int levelNumberToLoad)
    {
	    StopCoroutine("LoadLevelCo");
	    StartCoroutine(LoadLevelASyncCo(levelNumberToLoad));
    }
    
    IEnumerator LoadLevelASyncCo(int levelNumberToLoad)
    {
	    // Scene index 1 in the build settings is the first level.
	    AsyncOperation operation = SceneManager.LoadSceneAsync(levelNumberToLoad);
	    
	    //handle the ui loadingBar and slider here
	    LoadingAnimGO.SetActive(true);

	    while (!operation.isDone)
	    {
		    // Unity reports at most 0.9 until a load is activated, so dividing by 0.9 lets the bar
		    // reach full: 0.45 shows as half.
		    float progress = Mathf.Clamp01(operation.progress / 0.9f);
		    
		    LoadingProgressBarImage.fillAmount = progress;
		    yield return null;
	    }

    }
    
}


}
