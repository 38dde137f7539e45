/*
 * Shows the popup that follows a mini pet level-up. The constructor loads the prefab, and onInit
 * caches its widgets by path and hooks up the confirm button. Show(dbIdx, levelBefore) finds the
 * pet in the inventory and its row in the mini pet table, then parses the comma-separated
 * per-level lists. It fills in the before and after damage and speed and the level progress, then
 * opens the window; hiding it pulls the next queued box.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 미니펫 레벨업 캐릭터 연출창
/// </summary>
public class CMiniPet_Upgrade_Success : CPopupManager.CPopupBase
{
    private UISprite Title;
    private GameObject Img_mPet;	//미니펫 이미지
    private UILabel Name_mPet;		//미니펫 이름
    private UILabel Desc_mPet;		//미니펫 설명
    private UILabel Upgrade;		//미니펫 업그레이드 퍼센트 표시

    private GameObject current_Level;	//현재 미니펫의 레벨
    private GameObject Progress;	//미니펫 퍼센트 프로그래스바
    private GameObject Per_Num;		//미니펫 퍼센트 숫자

    private GameObject Btn_Confirm;	//버튼

    public CMiniPet_Upgrade_Success()
    {
        Init("BP2UI/Prefabs/MiniPet_Upgrade_Success");
    }

    protected override void onInit()
    {
        GameObject mPetBox = m_goWindow.transform.Find("mPetBox").gameObject;
        Img_mPet = mPetBox.transform.Find("Slot").Find("Img").gameObject;
        Name_mPet = mPetBox.transform.Find("Slot").Find("Name").gameObject.GetComponent<UILabel>();
        
        Desc_mPet = mPetBox.transform.Find("Desc").gameObject.GetComponent<UILabel>();
        Upgrade = mPetBox.transform.Find("Upgrade").gameObject.GetComponent<UILabel>();

        current_Level = m_goWindow.transform.Find("Center").Find("Level").gameObject;
        Progress = m_goWindow.transform.Find("Center").Find("Progress").gameObject;
        Per_Num = Progress.transform.Find("Num").gameObject;

        Btn_Confirm = m_goWindow.transform.Find("BtnConfirm").gameObject;
        Btn_Confirm.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.onClick_Confirm));

        Title = m_goWindow.transform.Find("Title").gameObject.GetComponent<UISprite>();
        // The title sprite name comes from the localization table, so the title image shown
        // follows the current language.
        Title.spriteName = Localization.Get("txt_upgrade_success_");

        backToClose = true;     //팝업 외 영역 터치했을 때 팝업 창 닫기

        base.onInit();
    }

    public void onClick_Confirm()
    {
        Hide();
    }

    /// <summary>
    /// Both levels are 1-based: level n reads entry n-1 of the damage and speed lists, so
    /// levelBefore and the pet's level must be at least 1 and within the list lengths.
    /// </summary>
    public void Show(int updatedMiniPetDBIdx, int levelBefore)
    {
        BP2NetUser.MiniPet miniPet = BP2NetUser.Instance.FindMiniPetInInventory(updatedMiniPetDBIdx);
        JSONNode miniPetData = BP2Net.Instance.tblMiniPet["MiniPets"][miniPet.type];

        // 이미지 세팅
        Img_mPet.GetComponent<UISprite>().spriteName = miniPet.ename;


        // 이름 세팅
        Name_mPet.text = BP2Net.Instance.GetLangText(miniPetData["idxTxtName"].AsInt);

        
        Desc_mPet.text = "위... 디스크립션";
        Upgrade.text = "아래... 업그레이드";
        
        // 현재 레벨 세팅
        current_Level.GetComponent<UILabel>().text = miniPet.level.ToString();

        // 스피드, 데미지, 레벨업익스피리언스 파싱
        string lvupExpArrayString = (string)BP2Net.Instance.tblMiniPet["lvupExp"];
        string damageArrayString = (string)miniPetData["damage"];
        string speedArrayString = (string)miniPetData["speed"];

        string[] lvupExpStringArray = lvupExpArrayString.Split(',');
        string[] damageStringArray = damageArrayString.Split(',');
        string[] speedStringArray = speedArrayString.Split(',');

        int[] lvupExpArray = new int[lvupExpStringArray.Length];
        int[] damageArray = new int[damageStringArray.Length];
        int[] speedArray = new int[speedStringArray.Length];
        

        //json 파일에 적힌 스피드 데미지, 레벨업 익스피리언스 스트링을 int로 전환
        for (int i = 0; i < lvupExpArray.Length; i++)
        {
            // int.Parse throws on any empty or non-numeric entry, for example the empty piece a
            // trailing comma in the table string produces.
            lvupExpArray[i] = int.Parse(lvupExpStringArray[i]);
        }
        for (int i = 0; i < damageArray.Length; i++)
        {
            damageArray[i] = int.Parse(damageStringArray[i]);
        }
        for (int i = 0; i < speedArray.Length; i++)
        {
            speedArray[i] = int.Parse(speedStringArray[i]);
        }

        //데미지, 스피드 증가량 표시
        string strTemp_Desc = BP2Net.Instance.GetLangText(19);

        string strTemp_Upgrade = BP2Net.Instance.GetLangText(20);
        
        // With levelBefore 2 and level 3, the format receives the damage entries at indexes 1 and
        // 2.
        Desc_mPet.text = string.Format(strTemp_Desc, damageArray[levelBefore - 1], damageArray[miniPet.level-1]);
        Upgrade.text = string.Format(strTemp_Upgrade, speedArray[levelBefore - 1], speedArray[miniPet.level - 1]);

        //레벨업 퍼센테이지 계산 후, 세팅
        int percent = (int)(miniPet.point * 100f / lvupExpArray[System.Math.Min(miniPet.level, lvupExpArray.Length - 1)]);
        Per_Num.GetComponent<UILabel>().text = percent.ToString();

        // This uses the same divisor as the percent, kept as a fraction, so the bar gets 0.2475.
        Progress.GetComponent<UIProgressBar>().value = (float)miniPet.point / (float)lvupExpArray[System.Math.Min(miniPet.level, lvupExpArray.Length - 1)];

        Show();
    }

    public void onClickBtnCancel()
    {
        Hide();
    }

    /// <summary>
    /// Confirm and cancel both call Hide, which comes through here and pulls the next queued box
    /// before the base hide runs.
    /// </summary>
    protected override void onHide()
    {
        //큐에 있는 미니펫 박스 상자를 가져오는 함수
        CBoxPos.current.Pull_New_End();

        base.onHide();
    }
}
