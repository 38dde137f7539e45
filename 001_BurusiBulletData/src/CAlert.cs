/*
 * Shows a modal alert popup on top of CPopupBase. The constructor loads the prefab and records the
 * instance in the static current field. onInit finds the child objects, wires one-shot click
 * handlers and hides both OK variants. SetButtonType then picks the OK label and shows either the
 * plain or the icon OK button, and the Show overloads fill in title and text, size the background
 * and display the popup. The OK and cancel handlers set closeReason and raise OnSuccess before
 * hiding. onHide clears the extras and nulls the view references, so any configuration has to
 * happen before the alert is hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CAlert : CPopupManager.CPopupBase
{
	private GameObject m_goTitle = null;
	private GameObject m_goText = null;
	private GameObject Loading = null;
	private GameObject m_goBtnOk = null;
	public GameObject m_goBtnOkIcon = null;
	private GameObject m_goBtnCancel = null;

	/// <summary>
	/// Only the handlers below change closeReason. OK sets it to 2, and the cancel button sets it
	/// to 1 for BTN_TYPE_RETRY_CLOSE; otherwise it stays 0. Both CLOSE_REASON constants equal 2,
	/// the OK value.
	/// </summary>
	public int closeReason = 0; // 0:cancel, 1:reload, 2:yes
	public static class CLOSE_REASON { public const int SUCCESS = 2, CLOSE_BUTTON_OK = 2; }

	public enum BTN_TYPE
	{
		BTN_TYPE_NONE = 0
		, BTN_TYPE_HIDE_OK
		, BTN_TYPE_CLOSE
		, BTN_TYPE_YES
		, BTN_TYPE_CONFIRM
		, BTN_TYPE_BUY
		, BTN_TYPE_YESNO
		, BTN_TYPE_CANCEL_CLOSE
		, BTN_TYPE_REFRESH
		, BTN_TYPE_LOTTERY
		, BTN_TYPE_REGISTER
		, BTN_TYPE_RETRY_CLOSE
	};

	public enum SNSType
	{
		SUCCESS = 0
		, FAIL
		, SUCCESS_FIRST
		, LOGOUT_TO_RELOGIN
		, LOGIN_OTHER_SNS
	}

	/// <summary>
	/// resizeHeight reads this to reserve button space, and onClickBtnClose1 reads it to tell a
	/// retry from a plain cancel.
	/// </summary>
	public BTN_TYPE m_btnType = BTN_TYPE.BTN_TYPE_NONE;
	/// <summary>
	/// Only BTN_TYPE_REFRESH and BTN_TYPE_LOTTERY set this, from the sprite name. onOpenStore reads
	/// it to choose the store tab.
	/// </summary>
	private CBuyManager.BUYTYPE m_buyType = CBuyManager.BUYTYPE.NONE;

	public event System.Action<CAlert> OnSuccess;
	public event System.Action<CAlert> OnClose;
	/// <summary>
	/// When set, onShow starts autoClose, which hides the popup after m_delayTime seconds. onInit
	/// sets that delay to 1.
	/// </summary>
	bool m_bAutoClose = false;
	float m_delayTime;

	public bool autoclose
	{
		get { return m_bAutoClose; }
		set { m_bAutoClose = value; }
	}

	public float delayTime
	{
		get { return m_delayTime; }
		set { m_delayTime = value; }
	}

	/// <summary>
	/// Set by the constructor and reset to null in onHide, so it refers to the alert most recently
	/// created and not yet hidden.
	/// </summary>
	public static CAlert current = null;
	public CAlert()
	{
		current = this;
		Init("BP2UI/Prefabs/Alert");
	}

	public bool isExtra(string key)
	{
		if (m_dicExtra != null)
		{
			return m_dicExtra.ContainsKey(key);
		}
		return false;
	}

	/// <summary>
	/// Returns null for a missing key or an unallocated dictionary, so a stored null looks the same
	/// as no entry.
	/// </summary>
	public object getExtra(string key)
	{
		if (m_dicExtra != null && m_dicExtra.ContainsKey(key))
		{
			object data = null;
			if (m_dicExtra.TryGetValue(key, out data))
			{
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// Creates the dictionary on first use. Dictionary.Add throws ArgumentException if the key is
	/// already present, so each key can be set only once per showing.
	/// </summary>
	public void setExtra(string key, object value)
	{
		if (m_dicExtra == null)
		{
			m_dicExtra = new Dictionary<string, object>();
		}
		m_dicExtra.Add(key, value);
	}

	bool m_bNotDestory = false;
	public GameObject btnClose = null;

	Dictionary<string, object> m_dicExtra = null;
	/**
	 * 초기화(초기 객체생성)
	 */
	protected override void onInit()
	{
		// Resets per-instance state before the children are looked up and before base.onInit runs.
		m_bNotDestory = false;
		m_dicExtra = null;
		m_bAutoClose = false;
		m_delayTime = 1f;

		// The cancel button goes to onClickBtnClose1, which is separate from the title-bar close
		// button wired further down.
		m_goBtnCancel = m_goWindow.transform.Find("BtnCancel").gameObject;
		m_goBtnCancel.GetComponent<UIButton>().AddOnClickOneshot(onClickBtnClose1);

		m_goBtnOk = m_goWindow.transform.Find("BtnOk").gameObject;
		m_goBtnOk.GetComponent<UIButton>().AddOnClickOneshot(onClickBtnOk);
		// Both OK variants start hidden, and SetButtonType activates at most one of them.
		m_goBtnOk.SetActive(false);

		m_goBtnOkIcon = m_goWindow.transform.Find("BtnOkIcon").gameObject;
		m_goBtnOkIcon.GetComponent<UIButton>().AddOnClickOneshot(onClickBtnOk);
		m_goBtnOkIcon.SetActive(false);

		// The title-bar close button routes through onClickBtnClose, which raises OnClose first.
		btnClose = m_goWindow.transform.Find("BG").Find("TitleBG").Find("BtnClose").gameObject;
		btnClose.GetComponent<UIButton>().AddOnClickOneshot(onClickBtnClose);

		Loading = m_goWindow.transform.Find("Loading").gameObject;
		Loading.SetActive(false);

		m_goTitle = m_goWindow.transform.Find("BG").Find("TitleBG").gameObject;
		m_goText = m_goWindow.transform.Find("Text").gameObject;

		m_btnType = BTN_TYPE.BTN_TYPE_NONE;

		base.onInit();

		backToClose = true;
	}
	public void SetButtonType(BTN_TYPE btnType){
		SetButtonType(btnType, null, -1);
	}
	/// <summary>
	/// The icon variant is shown only when spriteName is non-null for BUY, REFRESH or LOTTERY. NONE
	/// and HIDE_OK leave label null, so no OK button appears. For example, BUY with sprite
	/// "icon_gold" and nPrice 1500 shows the icon button labelled BTN_BUY with price "1,500", but
	/// BUY does not set m_buyType.
	/// </summary>
	public void SetButtonType(BTN_TYPE btnType, string spriteName, int nPrice)
	{
		string label = null;
		bool bIcon = false;

		switch (btnType)
		{
		case BTN_TYPE.BTN_TYPE_CLOSE:
			label = "BTN_CLOSE";
			break;
		case BTN_TYPE.BTN_TYPE_YES:
			label = "BC_LBL_YES";
			break;
		case BTN_TYPE.BTN_TYPE_CONFIRM:
			label = "BTN_CONFIRM";
			break;
		case BTN_TYPE.BTN_TYPE_BUY:
			label = "BTN_BUY";
			if (spriteName != null)
				bIcon = true;
			break;
		case BTN_TYPE.BTN_TYPE_REFRESH:
			label = "BTN_REFRESH";
			if (spriteName != null)
			{
				bIcon = true;
				if (spriteName.ToLower().Contains("gold"))
					m_buyType = CBuyManager.BUYTYPE.GOLD;
				else if (spriteName.ToLower().Contains("jewel"))
					m_buyType = CBuyManager.BUYTYPE.JEWEL;
			}
			break;
		case BTN_TYPE.BTN_TYPE_YESNO:
			label = "BC_LBL_YES";
			break;
		case BTN_TYPE.BTN_TYPE_CANCEL_CLOSE:
			label = "BTN_END";
			// The two-button layouts move OK 100 units right of its current local position and
			// show cancel beside it with its own label.
			Vector3 v1 = m_goBtnOk.transform.localPosition;
			m_goBtnOk.transform.localPosition = new Vector3(v1.x + 100f, v1.y, v1.z);
			m_goBtnCancel.SetActive(true);
			setButtonLabel(m_goBtnCancel, "BTN_CANCEL");
			break;

		case BTN_TYPE.BTN_TYPE_RETRY_CLOSE:
			label = "BTN_END";
			Vector3 v4 = m_goBtnOk.transform.localPosition;
			m_goBtnOk.transform.localPosition = new Vector3(v4.x + 100f, v4.y, v4.z);
			m_goBtnCancel.SetActive(true);
			setButtonLabel(m_goBtnCancel, "BTN_AGAIN");
			break;
		case BTN_TYPE.BTN_TYPE_LOTTERY:
			label = "LBL_LUCKY";
			if (spriteName != null) {
				bIcon = true;
				// A sprite name containing "key" gets its atlas loaded from the asset bundle, so
				// that the name can resolve.
				UISprite iconSprite = m_goBtnOkIcon.transform.Find("Icon").GetComponent<UISprite>();
				if (spriteName.ToLower().Contains("gold"))
					m_buyType = CBuyManager.BUYTYPE.GOLD;
				else if (spriteName.ToLower().Contains("jewel"))
					m_buyType = CBuyManager.BUYTYPE.JEWEL;
				else if (spriteName.ToLower().Contains("key")) {
					iconSprite.atlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas> ("UIAtlas/NewAtlas_UI_2");
				}
			}
			break;
		case BTN_TYPE.BTN_TYPE_REGISTER:
			label = "BTN_REGISTER";
			Vector3 v2 = m_goBtnOk.transform.localPosition;
			m_goBtnOk.transform.localPosition = new Vector3(v2.x + 100f, v2.y, v2.z);
			m_goBtnCancel.SetActive(true);
			setButtonLabel(m_goBtnCancel, "BTN_CANCEL");
			break;
		}

		if (label != null)
		{
			if (!bIcon)
			{
				m_goBtnOk.SetActive(true);
				setButtonLabel(m_goBtnOk, label);
			}
			else
			{
				m_goBtnOkIcon.SetActive(true);
				setButtonLabel(m_goBtnOkIcon, label);
				m_goBtnOkIcon.transform.Find("Icon").GetComponent<UISprite>().spriteName = spriteName;
				// An nPrice of -1 leaves the price label's current text unchanged.
				if (nPrice != -1)
					m_goBtnOkIcon.transform.Find("Price").GetComponent<UILabel>().text = string.Format("{0:#,###0}", nPrice);
			}
		}
		// Stored even for NONE, which resizeHeight then treats as having no button row.
		m_btnType = btnType;
	}

	void setButtonLabel(GameObject button, string btnkey)
	{
		button.transform.Find("Title").GetComponent<UILabel>().text = Localization.Get(btnkey);
	}
	
	/// <summary>
	/// Sets the flag that makes onClickBtnOk skip Hide, so the popup stays up after OK.
	/// </summary>
	public void setHandlerNotDestroy(bool isHasIcon)
	{
		m_bNotDestory = true;
	}

	/// <summary>
	/// Adds the callback to the plain OK button only, not to the icon variant.
	/// </summary>
	public void setOKCallback(EventDelegate.Callback del)
	{
		m_goBtnOk.GetComponent<UIButton>().AddOnClickOneshot(del);
	}

	public void StopShake()
	{
		if (m_goWindow != null)
		{
			m_goWindow.GetComponent<TweenPosition>().enabled = false;
		}
	}

	/// <summary>
	/// Sums the text height and 80 padding, plus 88 if the title is active, 80 if a button type is
	/// set and 117 if Loading is active. For example, text 100 with title and button gives 348, and
	/// the rect starts at y -174, so it is vertically centred. The rect is only resized when the
	/// sprite has a border.
	/// </summary>
	void resizeHeight()
	{
		UISprite spr = m_goWindow.transform.Find("BG").GetComponent<UISprite>();
		
		float height = m_goText.GetComponent<UILabel>().localSize.y;

		height += 80f;

		if (m_goTitle.activeSelf)
			height += 88f;

		if (m_btnType != BTN_TYPE.BTN_TYPE_NONE)
		{
			height += 80f;
		}
		
		if (Loading.activeSelf)
			height += 117f;
		
		if (spr.hasBorder)
		{
			Vector4 v = spr.drawingDimensions;

			float width = spr.localSize.x;
			
			float yminus = height / 2f;

			spr.SetRect(v.x, -yminus, width, height);
			spr.MakePixelPerfect();
		}
	}

	/// <summary>
	/// A null title returns without showing anything, and a null message keeps the old text. The
	/// popup is resized and shown only if the root is inactive, so a second call while visible just
	/// updates the labels.
	/// </summary>
	public void Show(string title, string message)
	{
		if (title == null)
			return;

		if (m_goTitle != null)
		{
			m_goTitle.SetActive(true);
			m_goTitle.transform.Find("Title").GetComponent<UILabel>().text = title;
		}
		
		if (m_goText != null && message != null)
		{
			m_goText.GetComponent<UILabel>().text = message;
		}
		
		if (m_goRoot != null)
		{
			if (m_goRoot.activeSelf == false)
			{
				resizeHeight();
			
				Show();
			}
		}
	}

	/// <summary>
	/// Same as the overload above, but also sets the text font size and does not null-check the
	/// view objects.
	/// </summary>
	public void Show(string title, string message, int fontsize)
	{
		if (title == null)
			return;

		m_goTitle.SetActive(true);
		m_goTitle.transform.Find("Title").GetComponent<UILabel>().text = title;

		m_goText.GetComponent<UILabel>().fontSize = fontsize;
		m_goText.GetComponent<UILabel>().text = message;
		
		
		if (m_goRoot.activeSelf == false)
		{
			resizeHeight();
			Show();
		}
	}

	/// <summary>
	/// hideOK false gives a CONFIRM button. True gives no button, hides the title close button and
	/// shows the Loading spinner unless autoclose is set. Only the hideOK path calls Show(), so
	/// with false the popup is sized here but not displayed.
	/// </summary>
	public void Show(string title, string message, bool hideOK)
	{
		m_goTitle.SetActive(true);
		m_goTitle.transform.Find("Title").GetComponent<UILabel>().text = title;

		m_goText.GetComponent<UILabel>().text = message;
		if (!hideOK)
		{
			SetButtonType(BTN_TYPE.BTN_TYPE_CONFIRM);
		}
		else
		{
			SetButtonType(BTN_TYPE.BTN_TYPE_NONE);
			m_goTitle.transform.Find("BtnClose").gameObject.SetActive(!hideOK);
		}

		if (m_bAutoClose == false)
			Loading.SetActive(hideOK);

		resizeHeight();

		if (hideOK)
			Show();
	}


	/// <summary>
	/// The isHideState guard ignores repeated clicks once hiding has begun.
	/// </summary>
	public void onClickBtnClose1()
	{
		if (isHideState)
			return;

		if (m_btnType == BTN_TYPE.BTN_TYPE_RETRY_CLOSE)
		{
			closeReason = 1;
		}

		isHideState = true;
		Hide();
	}

	/// <summary>
	/// OnClose is raised before the base close logic runs.
	/// </summary>
	public override void onClickBtnClose()
	{
		if (OnClose != null)
			OnClose(this);

		base.onClickBtnClose();
	}

	/// <summary>
	/// closeReason is set before OnSuccess is raised, so handlers can read 2. With the not-destroy
	/// flag, the popup stays up while isHideState stays true, so later OK clicks are ignored.
	/// </summary>
	public void onClickBtnOk()
	{
		if (isHideState)
			return;
		
		isHideState = true;
		closeReason = 2;
		if (OnSuccess != null)
			OnSuccess(this);
		if (!m_bNotDestory)
			Hide();
	}

	/// <summary>
	/// Removes itself from OnSuccess and subscribes onOpenStore to OnHide, so the store opens once,
	/// after this alert hides.
	/// </summary>
	private void onOpenStoreSuccess(CAlert p)
	{
		p.OnSuccess -= onOpenStoreSuccess;
		p.OnHide += onOpenStore;
	}

	/// <summary>
	/// A JEWEL buy type opens the jewel tab, and any other value, NONE included, opens the gold
	/// tab.
	/// </summary>
	private void onOpenStore(CPopupManager.CPopupBase p)
	{
		p.OnHide -= onOpenStore;
		CBuy_pop buy = new CBuy_pop();
		if (m_buyType == CBuyManager.BUYTYPE.JEWEL)
			buy.Show(CBuy_pop.TAB_TYPE.JEWEL);
		else
			buy.Show(CBuy_pop.TAB_TYPE.GOLD);
	}

	/// <summary>
	/// The auto-close coroutine runs on the popup manager instance.
	/// </summary>
	protected override void onShow()
	{
		base.onShow();

		if (m_bAutoClose)
		{
			CPopupManager.Instance.StartCoroutine(autoClose());
		}
	}

	/// <summary>
	/// Calls Hide after the delay without checking isHideState.
	/// </summary>
	public IEnumerator autoClose()
	{
		yield return new WaitForSeconds(m_delayTime);
		
		Hide();
	}

	/**
	 * 숨김 처리 전처리( 숨김 처리 전 호출됨)
	 */
	protected override void onHide()
	{
		// Clears the extras, then nulls the view references and current, after the base hide
		// handling.
		base.onHide();

		if(m_dicExtra != null)
		{
			m_dicExtra.Clear();
			m_dicExtra = null;
		}

		m_goText = null;
		m_goTitle = null;
		m_goBtnOk = null;
		m_goBtnOkIcon = null;
		current = null;
	}

	public override void OnUpdate ()
	{
		base.OnUpdate ();
	}
}
