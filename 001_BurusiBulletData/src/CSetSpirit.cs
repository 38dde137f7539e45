/*
 * Runs the popup where the player mounts spirits from the spirit inventory onto the current pet.
 * onInit builds one list row per inventory entry and binds the four slot boxes. UpdateMountedSlot
 * then paints those boxes from the pet's spiritSlot array, where -1 marks an empty slot. A row
 * click reaches Btn_Mounting, which edits spiritSlot in place and sends the whole array to the
 * server. OnChangeSpiritSlot keeps the change on success, or clears every slot on failure, and
 * repaints. Row i of Spirit stands for spiritInventory[i], and the click handler relies on that
 * index match.
 */
using UnityEngine;
using System.Collections.Generic;


public class CSetSpirit : CPopupManager.CPopupBase {
    public GameObject Btn_Confirm;
    public GameObject PetName;
    public GameObject goGrid;
    private int errno;
    /// <summary>
    /// One list row: the instantiated row object and its mount button. Btn_Mounting is the field
    /// the click handler compares with UIButton.current to find which row was pressed.
    /// </summary>
    struct SPIRIT {
        public GameObject goPet;
        public GameObject SpiritName;//정수 이름
        public GameObject SpiritImg;//정수 사진
        public GameObject Btn_Mounting;//착용버튼
        public string SpiritDesc;
    }
    /// <summary>
    /// Filled in spiritInventory order, so a position here is used directly as an index into
    /// spiritInventory.
    /// </summary>
    private List<SPIRIT> Spirit = new List<SPIRIT>();
    /// <summary>
    /// Widgets of one of the fixed boxes SlotBox1 to SlotBox4. CheckMark holds the box root object
    /// itself.
    /// </summary>
    struct SLOTS {
        public GameObject CheckMark;
        public GameObject SpiritName;//정수 이름
        public GameObject SpiritImg;//정수 사진
        public string SpiritDesc;
    }
    private SLOTS[] slot = new SLOTS[4];

	public CSetSpirit() //생성자
	{
        Init("BP2UI/Prefabs/SetSpirit");
    }
	protected override void onInit() //초기화
	{
		Transform tf = m_goWindow.transform;

        GameObject ScrollView = tf.Find("Scroll").gameObject;
        goGrid = ScrollView.transform.Find("Grid").gameObject;

        Btn_Confirm = tf.Find("BtnConfirm").gameObject;
        Btn_Confirm.GetComponent<UIButton>().onClick.Add(new EventDelegate(onClickBtnConfirm));

        PetName = tf.Find("PetName").gameObject;
        // The current pet's name is read once here and is not refreshed while the popup stays
        // open.
        PetName.GetComponent<UILabel>().text = BP2NetUser.Instance.currentPetInfo().name;

        //정수리스트
        float BeginX = 0;
        float BeginY = 0;
        float cellHeight = goGrid.GetComponent<UIGrid>().cellHeight;
       
        for(int i = 0; i < BP2NetUser.Instance.spiritInventory.Count; i++)
        {
            SPIRIT s = new SPIRIT();

            s.goPet = (GameObject)Object.Instantiate(Resources.Load("BP2UI/Prefabs/Spirit_Prefab"));
            s.goPet.transform.parent = goGrid.transform;
            s.goPet.transform.localScale = Vector3.one;
            // Rows are placed by hand on y at i * cellHeight from zero. With cellHeight 80, the
            // third row (i = 2) sits at y = 160.
            s.goPet.transform.localPosition = new Vector3(BeginX, BeginY + i * cellHeight, 0);

            s.goPet.transform.Find("SpiritName").GetComponent<UILabel>().text = BP2NetUser.Instance.spiritInventory[i].name;
            // The description comes from the pet table's idxTxtSkInfo text, looked up with the
            // spirit's type as the pet index.
            s.goPet.transform.Find("Desc").GetComponent<UILabel>().text = BP2Net.Instance.GetLangText(BP2Net.Instance.tblPet["Pets"][BP2NetUser.Instance.spiritInventory[i].type]["idxTxtSkInfo"].AsInt);

            // Adding 49 to the type and casting to char gives the digit one above the type, so
            // type 0 yields sprite "jungsu_01" and type 3 yields "jungsu_04".
            s.goPet.transform.Find("Img_Item").GetComponent<UISprite>().spriteName = "jungsu_0" + (char)(BP2NetUser.Instance.spiritInventory[i].type + 49);

            s.Btn_Mounting = s.goPet.transform.Find("Btn").gameObject;
            s.Btn_Mounting.GetComponent<UIButton>().onClick.Add(new EventDelegate(Btn_Mounting));

            
            // The toggle starts active, and the loop below switches it off when the spirit's type
            // is found in any slot of the current pet.
            s.Btn_Mounting.GetComponent<UIToggle>().startsActive = true;

            for (int a = 0; a < BP2NetUser.Instance.currentPetInfo().spiritSlot.Length; a++)
            {
                if (BP2NetUser.Instance.currentPetInfo().spiritSlot[a] == BP2NetUser.Instance.spiritInventory[i].type)
                {
                    SolteZo.CSolteZo.DebugLog( "mounted spirit : " + a + " " + BP2NetUser.Instance.spiritInventory[i].name);
                    s.Btn_Mounting.GetComponent<UIToggle>().startsActive = false;
                }
            }

            
            Spirit.Add(s);
        }
        for (int i = 0; i < 4; i++)
        {
            // Box names are 1-based, so i = 0 binds SlotBox1.
            slot[i].CheckMark = m_goWindow.transform.Find("SlotBox" + (i+1).ToString()).gameObject;
            slot[i].SpiritName = m_goWindow.transform.Find("SlotBox" + (i + 1).ToString()).Find("Name_Item").gameObject;
            slot[i].SpiritImg  = m_goWindow.transform.Find("SlotBox" + (i + 1).ToString()).Find("Img_Item").gameObject;
        }

        // Slot boxes must be bound before this first paint, because it writes into slot[i]
        // widgets.
        UpdateMountedSlot();

        backToClose = true;
		base.onInit();
	}
    /// <summary>
    /// Reads spiritSlot[0] to spiritSlot[3], so the pet's array needs at least four entries. A
    /// non-negative entry shows the spirit's icon (same char arithmetic as the rows) and its name
    /// formatted into SS_LBL_OWN_SPIRIT. A negative entry shows icon_empty and SS_LBL_EMPTY.
    /// MakePixelPerfect runs after each sprite swap so the box takes the new sprite's size.
    /// </summary>
    void UpdateMountedSlot() {
        for (int i = 0; i < 4; i++)
        {
            if (BP2NetUser.Instance.currentPetInfo().spiritSlot[i] >= 0)
            {
                slot[i].SpiritImg.GetComponent<UISprite>().spriteName = "jungsu_0" + (char)(BP2NetUser.Instance.currentPetInfo().spiritSlot[i] + 49);
                slot[i].SpiritImg.GetComponent<UISprite>().MakePixelPerfect();

                slot[i].SpiritName.GetComponent<UILabel>().text = string.Format(Localization.Get("SS_LBL_OWN_SPIRIT"), BP2Net.Instance.GetLangText(BP2Net.Instance.tblPet["Pets"][BP2NetUser.Instance.currentPetInfo().spiritSlot[i]]["idxTxtName"].AsInt));
            }
            else {
                slot[i].SpiritImg.GetComponent<UISprite>().spriteName = "icon_empty";
                slot[i].SpiritImg.GetComponent<UISprite>().MakePixelPerfect();

                slot[i].SpiritName.GetComponent<UILabel>().text = Localization.Get("SS_LBL_EMPTY");
            }
        }
        
    }
    /// <summary>
    /// Finds the pressed row by comparing each row's button with UIButton.current. A click that
    /// matches no row returns without any change.
    /// </summary>
    void Btn_Mounting()
    {
        int selectedIdx = -1;
        for (int i = 0; i < Spirit.Count; i++)
        {
            if (Spirit[i].Btn_Mounting.GetComponent<UIButton>() == UIButton.current)
            {
                selectedIdx = i;
            }
        }

        if (selectedIdx == -1)
        {
            return;
        }

        bool UpdateSlot = false;

        // A toggle value of true takes the unmount path and false takes the mount path; both paths
        // compare slot entries with the spirit's type.
        if (Spirit[selectedIdx].Btn_Mounting.GetComponent<UIToggle>().value == true)
        {
            SolteZo.CSolteZo.DebugLog("unmount");
            int slotIdx = -1;
            for (int i = 0; i < BP2NetUser.Instance.currentPetInfo().spiritSlot.Length; i++)
            {

                // The -1 check keeps empty slots from matching.
                if (BP2NetUser.Instance.currentPetInfo().spiritSlot[i] != -1 && (BP2NetUser.Instance.currentPetInfo().spiritSlot[i] == BP2NetUser.Instance.spiritInventory[selectedIdx].type))
                {//장착중인 slot 발견
                    slotIdx = i;
                    //mount 해제
                    BP2NetUser.Instance.currentPetInfo().spiritSlot[i] = -1;
                    //뒤에 장착된 정수 slot 이동.
                    for (int j = i; j < BP2NetUser.Instance.currentPetInfo().spiritSlot.Length - 1; j++)
                    {
                        // Shifts later mounted spirits one slot left so mounted entries stay
                        // packed at the front. For example, [2,5,7,-1] with 5 unmounted becomes
                        // [2,7,-1,-1]. The shift stops at the first empty slot after the cleared
                        // one.
                        if (BP2NetUser.Instance.currentPetInfo().spiritSlot[j + 1] != -1)
                        {
                            BP2NetUser.Instance.currentPetInfo().spiritSlot[j] = BP2NetUser.Instance.currentPetInfo().spiritSlot[j + 1];
                            BP2NetUser.Instance.currentPetInfo().spiritSlot[j + 1] = -1;
                        }
                        else
                        {//다음 슬롯부터는 장착되어 있지 않으니 이동완료.
                            break;
                        }
                    }
                    // Only the first slot holding this type is cleared.
                    break;
                }
            }

            if (slotIdx != -1)
            {//장착 해제 성공
                UpdateSlot = true;
            }
            else
            {
                // The type was in no slot, so nothing is sent to the server and the repaint below
                // restores the display.
                CPopupManager.Instance.ShowAlert("정수 장착", Localization.Get("SS_LBL_ALREADY_UNSELECT"));
            }
        }
        else
        {
            SolteZo.CSolteZo.DebugLog("mount");
            bool alreadyMounted = false;
            int emptySlot = -1;
            //장착중인 정수인지 확인
            for (int i = 0; i < BP2NetUser.Instance.currentPetInfo().spiritSlot.Length; i++)
            {
                // Only the first -1 is kept as the target, while the scan runs to the end to
                // detect the type already in a slot. With [4,-1,-1,-1] and type 4, emptySlot is 1
                // but alreadyMounted is true, so nothing changes.
                if (emptySlot == -1 && BP2NetUser.Instance.currentPetInfo().spiritSlot[i] == -1)
                {//장착되지 않은 slot 발견
                    emptySlot = i;
                }
                
                if (BP2NetUser.Instance.currentPetInfo().spiritSlot[i] != -1 && (BP2NetUser.Instance.currentPetInfo().spiritSlot[i] == BP2NetUser.Instance.spiritInventory[selectedIdx].type))
                {//장착중인 slot 발견
                    alreadyMounted = true;
                }
            }

            if (alreadyMounted == false && emptySlot != -1)
            {//장착하지 않았고. 빈슬롯 있고. 착용하자~
                // The local array is changed before the server answers; OnChangeSpiritSlot decides
                // whether the change stays.
                BP2NetUser.Instance.currentPetInfo().spiritSlot[emptySlot] = BP2NetUser.Instance.spiritInventory[selectedIdx].type;
                UpdateSlot = true;
            }
            else
            {
                if (alreadyMounted)
                {
                    CPopupManager.Instance.ShowAlert("정수 장착", Localization.Get("SS_LBL_ALREADY_SELECT"));
                }
                else
                {
                    // Every slot is occupied, so no mount is possible.
                    CPopupManager.Instance.ShowAlert("정수 장착", Localization.Get("SS_LBL_ANYMORE_SPIRIT"));
                }
            }
        }

        if (UpdateSlot)
        {
            // The connecting indicator stays up until OnChangeSpiritSlot hides it, in either
            // branch.
            CConnectingIndicator.Instance.Show(0.5f);
            // Sends the pet type together with the full slot array, not just the changed slot.
            BP2Net.Instance.ChangeSpiritSlot(BP2NetUser.Instance.currentPetInfo().type, BP2NetUser.Instance.currentPetInfo().spiritSlot, OnChangeSpiritSlot);
        }
        else
        {
            // When nothing was sent, repainting re-syncs the slot boxes with the unchanged array.
            UpdateMountedSlot();
        }
    }
    /// <summary>
    /// A retCode of 1 keeps the local change. Any other code wipes every slot to -1 locally and
    /// sends that empty array with a null callback, so the result of that second request is not
    /// handled. Both paths end with a repaint.
    /// </summary>
    void OnChangeSpiritSlot(int retCode)
    {
        if (retCode == 1)
        {
            CConnectingIndicator.Instance.Hide();
        }
        else
        {
            //실패하면 모두 장착 해제
            CConnectingIndicator.Instance.Hide();
            CPopupManager.Instance.ShowAlert("정수 장착", Localization.Get("SS_LBL_ALL_UNSELECT"));
            for (int i = 0; i < BP2NetUser.Instance.currentPetInfo().spiritSlot.Length; i++)
            {
                BP2NetUser.Instance.currentPetInfo().spiritSlot[i] = -1;
            }

            BP2Net.Instance.ChangeSpiritSlot(BP2NetUser.Instance.currentPetInfo().type, BP2NetUser.Instance.currentPetInfo().spiritSlot, null);
        }

        UpdateMountedSlot();
    }

    public void onClickBtnConfirm()
    {
        Hide();
    }
    public void onClickBtnCancel()
    {
        Hide();
    }
}
