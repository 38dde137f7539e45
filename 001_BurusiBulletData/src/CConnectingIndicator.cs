/*
 * Shows a loading overlay with a spinning indicator, reached through a static Instance set in
 * Awake. The overlay is reference counted. Each Show overload except ShowSameRef adds one
 * reference, and only the first reference activates the overlay and starts the LoadingAni
 * coroutine. Hide removes one reference and clears the overlay only when the count reaches zero.
 * HideAll drops every reference at once.
 */
using UnityEngine;
using System.Collections;

public class CConnectingIndicator : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it refers to the last instance that woke.
	/// </summary>
	public static CConnectingIndicator Instance;

	public GameObject Anchor_Centor;
	public GameObject Indicator;

    /// <summary>
    /// Number of outstanding Show calls. For example, Show, Show, Hide leaves 1 and the overlay
    /// stays visible; a second Hide closes it.
    /// </summary>
    private int referenceCount = 0;
    public bool bShow = false;

	public void Awake()
	{
		Instance = this;
        Anchor_Centor.SetActive(false);
	}

    public void Show()
    {
		Show("통신중", Localization.Get("DATA_LOADING_WAIT_A_MINUTE"));
    }

    public void Show(float alpha)
    {
        // Alpha is applied on every call, even when the overlay is already showing. Hide and
        // HideAll restore it to 1 when they close the overlay.
        transform.Find("Anchor_Center/Background").GetComponent<UISprite>().alpha = alpha;
        referenceCount ++;
        if(referenceCount == 1)
        {
            Anchor_Centor.SetActive(true);
            Indicator.SetActive(true);
            bShow = true;

            StartCoroutine("LoadingAni");
        }
    }

	public void Show(string title, string msg)
	{
        referenceCount ++;
        if(referenceCount == 1)
        {
            Anchor_Centor.SetActive(true);
            Indicator.SetActive(true);
            bShow = true;

            StartCoroutine("LoadingAni");
        }

	}

    /// <summary>
    /// Adds no reference when one already exists, so a single Hide closes the overlay however many
    /// times this was called.
    /// </summary>
    public void ShowSameRef(string title, string msg)
    {
        if(referenceCount == 0)
        {
            referenceCount = 1;

            Anchor_Centor.SetActive(true);
            Indicator.SetActive(true);
            bShow = true;

            StartCoroutine("LoadingAni");
        }
    }

    public void Show(string msg)
    {
        referenceCount ++;
        if(referenceCount == 1)
        {
            Anchor_Centor.SetActive(true);
            Indicator.SetActive(true);
            bShow = true;

            StartCoroutine("LoadingAni");
        }
    }

    public void Show(string title, string msg, int countdown)
    {
        referenceCount ++;
        if(referenceCount == 1)
        {
            Anchor_Centor.SetActive(true);
            Indicator.SetActive(true);
            bShow = true;

            StartCoroutine("LoadingAni");
        }
    }

  

	public void Hide()
	{
        referenceCount --;
        // The count is clamped back to zero so extra Hide calls cannot drive it negative, which
        // would make a later Show skip activation.
        if(referenceCount <= 0)
        {
            referenceCount = 0;
            Anchor_Centor.SetActive(false);
            Indicator.SetActive(false);
            bShow = false;
            StopCoroutine("LoadingAni");
            transform.Find("Anchor_Center/Background").GetComponent<UISprite>().alpha = 1f;
        }

	}

    public void HideAll()
    {
        referenceCount = 0;
        Anchor_Centor.SetActive(false);
        Indicator.SetActive(false);
        bShow = false;
        StopCoroutine("LoadingAni");
        transform.Find("Anchor_Center/Background").GetComponent<UISprite>().alpha = 1f;
    }



    IEnumerator LoadingAni()
    {
        // Waits 1/30 s between steps and turns 30 degrees each step, nominally 900 degrees a
        // second, until bShow goes false.
        float t = 1.0f / 30.0f;
        float ratio = 0;
        while(bShow)
        {
            ratio += 30f;
            Indicator.transform.rotation = Quaternion.Euler(0, 0, -ratio);
            yield return new WaitForSeconds(t);
        }
    }
}
