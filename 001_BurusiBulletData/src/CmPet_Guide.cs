/*
 * Popup listing every mini pet in BP2Net's tblMiniPet: onInit instantiates one mPetGuide_Prefab
 * row per MiniPets entry, filling its image, localized name, description and slot frame, and marks
 * the grid for re-layout. The list is built once at init, and each show resets the scroll
 * position.
 */
using BP2UI;
using SolteZo;

public class CmPet_Guide : CPopupManager.CPopupBase {
	private UnityEngine.GameObject mPet = null;
	private UIGrid Grid;
	private UIScrollView Scroll;

	private string name;
	private string Desc;


	public CmPet_Guide() {
		this.Init("BP2UI/Prefabs/mPet_Guide");
	}

	protected override void onInit() {

		this.Scroll = this.m_goWindow.transform.Find("Scroll").gameObject.GetComponent<UIScrollView>();
		this.Grid = this.m_goWindow.transform.Find("Scroll").Find("Grid").gameObject.GetComponent<UIGrid>();

		this.name = "name" + BP2NetUser.Instance.LanguagePostfix;
		this.Desc = "minipetBook" + BP2NetUser.Instance.LanguagePostfix;

		// The close button's handler is registered as a one-shot.
		this.m_goWindow.transform.Find("BGPanel").Find("Title").Find("BtnClose").gameObject.GetComponent<UIButton>().AddOnClickOneshot(this.onClickBtnClose);

		for (int i = 0; i < BP2Net.Instance.tblMiniPet["MiniPets"].Count; i++) {
			this.mPet = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("BP2UI/Prefabs/mPetGuide_Prefab")) as UnityEngine.GameObject;

			this.Grid.AddChild(this.mPet.transform);
			this.mPet.transform.localScale = UnityEngine.Vector3.one;

			this.mPet.transform.Find("mPet_Img").gameObject.GetComponent<UISprite>().spriteName = BP2Net.Instance.tblMiniPet["MiniPets"][i]["ename"];
			this.mPet.transform.Find("Desc").gameObject.GetComponent<UILabel>().text = BP2Net.Instance.GetLangText(BP2Net.Instance.tblMiniPet["MiniPets"][i]["idxTxtDesc"].AsInt);
			this.mPet.transform.Find("Name").gameObject.GetComponent<UILabel>().text = BP2Net.Instance.GetLangText(BP2Net.Instance.tblMiniPet["MiniPets"][i]["idxTxtName"].AsInt);

			// The slot frame is chosen by the first of HICON, KIO, ROBIN, BURI found in ename,
			// checked in that order; an ename with none keeps the prefab's slot sprite.
			string imgname = (string)BP2Net.Instance.tblMiniPet["MiniPets"][i]["ename"];
			if(imgname.IndexOf("HICON") >= 0) {
				this.mPet.transform.Find("Slot").gameObject.GetComponent<UISprite>().spriteName = "slot_HICON";
			}
			else if(imgname.IndexOf("KIO") >= 0) {
				this.mPet.transform.Find("Slot").gameObject.GetComponent<UISprite>().spriteName = "slot_KIO";
			}
			else if(imgname.IndexOf("ROBIN") >= 0) {
				this.mPet.transform.Find("Slot").gameObject.GetComponent<UISprite>().spriteName = "slot_ROBIN";
			}
			else if(imgname.IndexOf("BURI") >= 0) {
				this.mPet.transform.Find("Slot").gameObject.GetComponent<UISprite>().spriteName = "slot_BURI";
			}
			// Asks UIGrid to lay out its rows again on its next update.
			this.Grid.repositionNow = true;
		}
		this.backToClose = true;
		base.onInit();
	}

	protected override void onShow() {
		Scroll.ResetPosition ();
		base.onShow();
	}

	protected override void onHide() {
		base.onHide();
	}
}
