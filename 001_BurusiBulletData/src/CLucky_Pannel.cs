/*
 * Runs a lucky-draw popup with four tabs: normal, premium, gold point and event. Each tab shows a
 * server-supplied board of up to 16 prize cells, a countdown until the board renews, and a draw
 * paid with a key or with currency. Show picks the tab and asks for the board, and the reply is
 * parsed cell by cell in setCell, which swaps prizes the user has already maxed for the configured
 * substitute. A draw runs from the alert through OnClickLottery, requestLottery, onLotteryBoard,
 * corutinePlayAnimation and onRefreshUserData to PlayAnimation. OnUpdate plays the idle random
 * highlight, or, once Lucky is set, the cell sweep and box animation until ExitAni resets it.
 * restCount, lotteryTimes and the log strings are shared by pricing, highlighting and logging, and
 * every coroutine runs on CPopupManager.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Lifecycle as a CPopupBase: the constructor loads the prefab and publishes the instance, onInit
/// binds the prefab nodes, and onHide stops the coroutines it started.
/// </summary>
public class CLucky_Pannel : CPopupManager.CPopupBase
{
    /// <summary>
    /// Each tab's integer value doubles as its row in static_tbl_lottery_config, since setCell
    /// indexes with (int)tab. NORMAL=0, PREMIUM=1, GOLDPOINT=2 and EVENT=3 line up with the
    /// explicit indices in onClick_Renewal and getLotteryPrice, so the order must not change.
    /// </summary>
    public enum TAB
    {
        NORMAL,
        PREMIUM,
        GOLDPOINT,
        EVENT
    }

    /// <summary>
    /// Handles for one board cell Item_N. Check marks a prize already drawn, and setCell dims such
    /// a cell. Check2 is the moving idle highlight, ani plays the sweep frames, and Type labels a
    /// pet as shot or laser.
    /// </summary>
    public class ItemProduct
    {
        public GameObject root;
        public GameObject Check;
        public GameObject Check2;
        public UISprite getTitle;
        public UISprite Type;
        public PingPongUISpriteAnimationWithCallback ani;
        public UILabel Item_Name;
        public UISprite Item_Img;
        public UISprite Item_BG;
    }

    /// <summary>
    /// Set in Show before the board request, because updateBoard reads it to choose the server flag
    /// and setCell uses it as the config row.
    /// </summary>
    private TAB tab;

    /// <summary>
    /// Always 16 entries in prefab order Item_1..Item_16; setCell's index m is the row-major
    /// position of a cell on the board.
    /// </summary>
    private List<ItemProduct> ItemList = new List<ItemProduct>();

    private UILabel _Time;
    private UILabel Title;
    private UILabel Title_Desc;

    private UIButton Btn_Renewal_Now;
    private UIButton Btn_Close;
    private UIButton Btn_Lucky;

    private UISprite Key_Img2;
    private UISprite Key_Img1;

    private UILabel m_lblKeyCount;

    private GameObject KeyBox;

    public GameObject Box;
    public Transform BoxPos;

    public bool Lucky = false;
    public GameObject Loading;

    /// <summary>
    /// DateTime.MinValue means no countdown is running: OnUpdate stops calling TimeUpdate and the
    /// label reads 00:00:00. Every board request resets it to that value.
    /// </summary>
    private DateTime restTime;

    /// <summary>
    /// The node passed to Show; its static_tbl_lottery_config rows supply substitute rewards,
    /// renewal prices and draw prices.
    /// </summary>
    private JSONNode Lottery_Config;

    /// <summary>
    /// Draws still allowed on this board: cnt_max from the server, decremented by PlayAnimation. At
    /// 0, Rnd_Ani stops moving the highlight and requestReTryLottery shows the count-over alert.
    /// </summary>
    public int restCount;
    /// <summary>
    /// Draws already made on this board: recounted in setCell from the drawn flags, then
    /// incremented by PlayAnimation. It indexes the price in buy_info and is sent with each Lottery
    /// request.
    /// </summary>
    public int lotteryTimes;

    public bool isLottery;

    /// <summary>
    /// Accumulates real time so TimeUpdate runs twice a second, independent of the frame rate.
    /// </summary>
    private float mDelta = 0;

    /// <summary>
    /// Last constructed instance; requestReTryLottery reads restCount, lotteryTimes and prices
    /// through it.
    /// </summary>
    public static CLucky_Pannel current;
    /// <summary>
    /// Frame counter for the draw sweep; it resets each time a sweep step fires.
    /// </summary>
    private int frame = 0;

    /// <summary>
    /// frame2 paces the idle highlight; count is the sweep step, 0..35 while sweeping and 101 once
    /// the box has been spawned.
    /// </summary>
    private int frame2 = 0;
    private int count = 0;

    /// <summary>
    /// A random permutation of cell indices from updateBoard; Rnd_Ani walks it so the idle
    /// highlight jumps in shuffled order.
    /// </summary>
    private int[] rand2;

    /// <summary>
    /// Position in rand2 of the currently highlighted cell, not a cell index itself.
    /// </summary>
    private int aaa = 0;

    /// <summary>
    /// A sweep step fires when frame % limit1 == limit2. With 3 and 2, frame goes 1, 2, hits the
    /// test and resets, so a step fires every second frame.
    /// </summary>
    private int limit1 = 3;
    private int limit2 = 2;

    /// <summary>
    /// Set only by Show, so only the first board loaded after opening is logged with action 0.
    /// </summary>
    private bool bShowLog = false;
    /// <summary>
    /// Comma-joined per-cell values built by setCell (after any substitution) and sent with each
    /// lottery log call.
    /// </summary>
    private string itemTypeForLog;
    private string rowIdxForLog;
    private string amountForLog;
    private string param1ForLog;

    /// <summary>
    /// m_resultData holds the whole draw response until the user data refresh returns; m_resultdata
    /// is its resultData array, which PlayAnimation sets.
    /// </summary>
    private JSONNode m_resultData = null;
    private JSONArray m_resultdata;

    /// <summary>
    /// A newer instance replaces current, and any code reading CLucky_Pannel.current then sees that
    /// instance's counts.
    /// </summary>
    public CLucky_Pannel()
        : base()
    {
        Init("BP2UI/Prefabs/Lucky_Pannel");

        CLucky_Pannel.current = this;
    }

    protected override void onInit()
    {
        // front
        BoxPos = GameObject.Find("BoxPos").transform;
        // Countdown label, description and renew-now button all sit under the 01_Renewal node.
        Transform Renewal = m_goWindow.transform.Find("01_Renewal");

        Title_Desc = Renewal.Find("Title_Desc").gameObject.GetComponent<UILabel>();
        _Time = Renewal.Find("Time").gameObject.GetComponent<UILabel>();
        Btn_Renewal_Now = Renewal.Find("Btn_Renewal_Now").gameObject.GetComponent<UIButton>();
        Btn_Renewal_Now.onClick.Add(new EventDelegate(this, "onClick_Renewal"));

        Transform BG_Box = m_goWindow.transform.Find("02_BG_Box");

        Loading = BG_Box.Find("Loading").gameObject;
        Loading.SetActive(false);

        // Binds the 16 fixed cells Item_1..Item_16 under 02_BG_Box; each needs ANI, Frame,
        // Frame/Title, Frame2, Type, Item_Img, BG/Box and Item_Name children.
        for (int i = 0; i < 16; i++)
        {
            ItemProduct Product = new ItemProduct();
            Product.root = BG_Box.Find("Item_" + (i + 1)).gameObject;
            Product.ani = BG_Box.Find("Item_" + (i + 1)).Find("ANI").gameObject.GetComponent<PingPongUISpriteAnimationWithCallback>();
            Product.Check = BG_Box.Find("Item_" + (i + 1)).Find("Frame").gameObject;
            Product.Check2 = BG_Box.Find("Item_" + (i + 1)).Find("Frame2").gameObject;
            Product.getTitle = BG_Box.Find("Item_" + (i + 1)).Find("Frame").Find("Title").gameObject.GetComponent<UISprite>();
            Product.Type = BG_Box.Find("Item_" + (i + 1)).Find("Type").gameObject.GetComponent<UISprite>();
            Product.Item_Img = BG_Box.Find("Item_" + (i + 1)).Find("Item_Img").gameObject.GetComponent<UISprite>();
            Product.Item_BG = BG_Box.Find("Item_" + (i + 1)).Find("BG").Find("Box").gameObject.GetComponent<UISprite>();
            Product.Item_Name = BG_Box.Find("Item_" + (i + 1)).Find("Item_Name").gameObject.GetComponent<UILabel>();

            // Cells stay hidden until setCell fills them, so a board with fewer entries leaves its
            // trailing cells invisible.
            Product.root.SetActive(false);
            ItemList.Add(Product);
        }

        // Every overlay starts off; setCell, Rnd_Ani and the sweep turn them on as the board and
        // animations need.
        foreach (ItemProduct coItem in ItemList)
        {
            coItem.getTitle.spriteName = Localization.Get("txt_slot_got_");
            coItem.ani.gameObject.SetActive(false);
            coItem.Check.SetActive(false);
            coItem.Check2.SetActive(false);
            coItem.Type.gameObject.SetActive(false);
        }

        Transform Title = m_goWindow.transform.Find("BGPanel").Find("Title");
        this.Title = Title.Find("Label").GetComponent<UILabel>();

        Btn_Close = Title.Find("BtnClose").GetComponent<UIButton>();
        Btn_Close.onClick.Add(new EventDelegate(this, "onClickBtnCancel"));

        Btn_Lucky = m_goWindow.transform.Find("Btn_Lucky").GetComponent<UIButton>();
        Btn_Lucky.onClick.Add(new EventDelegate(this, "onClick_Lucky"));

        Key_Img2 = Btn_Lucky.transform.Find("Key_Img").GetComponent<UISprite>();

        KeyBox = m_goWindow.transform.Find("KeyBox").gameObject;

        Key_Img1 = KeyBox.transform.Find("Key_Img").GetComponent<UISprite>();


        // Shows the key count for the current tab; Show and PlayAnimation rewrite it.
        m_lblKeyCount = m_goWindow.transform.Find("KeyBox").Find("Count").gameObject.GetComponent<UILabel>();

        // Starts out allowing back-to-close; Btn_Active toggles it together with the buttons.
        backToClose = true;

        // The base initialization runs after all handles are bound.
        base.onInit();
    }

    public override void OnUpdate()
    {
        // Real time, not scaled game time, drives the countdown. Subtracting 0.5 instead of
        // zeroing keeps the leftover, so the ticks do not drift.
        mDelta += (float)RealTime.deltaTime;
        if (mDelta > 0.5f && restTime > DateTime.MinValue)
        {
            mDelta -= 0.5f;
            TimeUpdate();
        }

        // While Lucky is set, the cells light up one after another, then the prize box appears.
        // Otherwise the random idle highlight hops around.
        if (Lucky)
        {
            frame++;
            if (frame % limit1 == limit2)
            {
                frame = 0;

                // Steps 0..15 each start the ANI frames on one cell that has not been drawn, once
                // per two frames; drawn cells are passed over silently.
                if (count < 16 && ItemList[count].Check.gameObject.activeSelf == false)
                {
                    ItemList[count].ani.mFPS = 100;
                    ItemList[count].ani.gameObject.SetActive(true);
                    ItemList[count].ani.mPingPong = false;
                    ItemList[count].ani.AnimationComplete = null;
                    ItemList[count].ani.Reset();
                }

                // Steps 16..35 light nothing and only add a 40-frame pause before the box.
                if (count < 35)
                    count++;
                else if (count == 35)
                {
                    SolteZo.CSolteZo.DebugLog("CLucky_Pannel::OnUpdate() - count = " + count);
                    foreach (ItemProduct coItem in ItemList)
                    {
                        coItem.ani.mPingPong = false;
                    }
                    // Setting count to 101 parks the sweep: neither branch below matches again
                    // until the idle branch resets count to 0.
                    count = 101;

                    limit1 = 3;
                    limit2 = 2;

                    // Premium, event and gold point tabs spawn the gold box; normal spawns the
                    // normal box. Either box is parented at BoxPos and kept in Box for ExitAni to
                    // destroy.
                    if (tab == TAB.PREMIUM || tab == TAB.EVENT || tab == TAB.GOLDPOINT)
                    {
                        Box = GameObject.Instantiate(Resources.Load<GameObject>("BP2UI/Prefabs/gold_box")) as GameObject;
                        Box.transform.parent = BoxPos;
                        Box.transform.localPosition = Vector3.zero;
                        Box.GetComponent<Animation>().Play("gold_Box_All");
                    }
                    else
                    {
                        Box = GameObject.Instantiate(Resources.Load<GameObject>("BP2UI/Prefabs/nomal_box")) as GameObject;
                        Box.transform.parent = BoxPos;
                        Box.transform.localPosition = Vector3.zero;
                        Box.GetComponent<Animation>().Play("normal_Box_All");
                    }
                }
            }
        }
        else
        {
            // Resetting count here means the next draw sweeps from the first cell again.
            count = 0;

            frame2++;
            // Every 10 frames, all sweep animations are hidden and another highlight hop is
            // started.
            if (frame2 % (10) == 9)
            {
                frame2 = 0;

                foreach (ItemProduct coItem in ItemList)
                {
                    coItem.ani.gameObject.SetActive(false);
                }

                CPopupManager.Instance.StartCoroutine(Rnd_Ani());
            }
        }

        base.OnUpdate();
    }

    /// <summary>
    /// Moves the idle highlight (Check2) to the next undrawn cell in rand2 order, wrapping around
    /// to the start when needed.
    /// </summary>
    private IEnumerator Rnd_Ani()
    {
        yield return new WaitForSeconds(0.1f);

        // With no draws left the coroutine ends before touching Check2, so the highlight stays
        // where it is.
        if (restCount == 0)
           yield break;

        if (ItemList[rand2[aaa]].Check2.activeSelf)
            ItemList[rand2[aaa]].Check2.SetActive(false);

        bool found = false;

        // The start index wraps at restCount + lotteryTimes rather than rand2.Length. For example,
        // restCount 12, lotteryTimes 4 and aaa 15 give (16) % 16 = 0.
        for (int i = (aaa + 1) % (this.restCount + this.lotteryTimes); i < rand2.Length; i++)
        {
            if (ItemList[rand2[i]].Check.activeSelf == false)
            {
                aaa = i;
                found = true;
                break;
            }
        }

        // If nothing undrawn lies after aaa, the search restarts at 0. If every cell is drawn, aaa
        // stays put and the last check keeps Check2 off.
        if (found == false)
        {
            for (int i = 0; i < aaa; i++)
            {
                if (ItemList[rand2[i]].Check.activeSelf == false)
                {
                    aaa = i;
                    break;
                }
            }
        }

        // On the last remaining draw the hop waits an extra 0.1s, so the highlight moves more
        // slowly.
        if (this.restCount == 1)
            yield return new WaitForSeconds(0.1f);

        if (ItemList[rand2[aaa]].Check.activeSelf == false)
            ItemList[rand2[aaa]].Check2.SetActive(true);
    }

    /// <summary>
    /// Prepares the popup for one tab and requests its board. The board request uses tab, so the
    /// assignment below has to come before updateBoard.
    /// </summary>
    public void Show(TAB t, JSONNode node)
    {
        // Clears any countdown left from an earlier tab; TimeUpdate then shows 00:00:00 until the
        // new board arrives.
        restTime = DateTime.MinValue;

        Lottery_Config = node;

        TimeUpdate();

        // NORMAL uses the silver key and E_ sweep frames, PREMIUM the gold key and G_ frames.
        if (t == TAB.NORMAL)
        {
            Title.text = Localization.Get("LS_LBL_NORMAL_LUCKY");
            Key_Img2.spriteName = "icon_key_001";
            Key_Img1.spriteName = "icon_key_001";
            m_lblKeyCount.text = BP2NetUser.Instance.silverKey.ToString();
            Title_Desc.text = Localization.Get("LP_LBL_DESC1");

            for (int i = 0; i < 16; i++)
            {
                ItemList[i].ani.gameObject.GetComponent<UISprite>().spriteName = "E_" + (i + 1);
                ItemList[i].ani.namePrefix = "E_";
            }
        }
        else if (t == TAB.PREMIUM)
        {
            Title.text = Localization.Get("LS_LBL_PREMIUM_LUCKY");
            Key_Img2.spriteName = "icon_key_002";
            Key_Img1.spriteName = "icon_key_002";
            m_lblKeyCount.text = BP2NetUser.Instance.goldKey.ToString();
            Title_Desc.text = Localization.Get("LP_LBL_DESC2");

            for (int i = 0; i < 16; i++)
            {
                ItemList[i].ani.gameObject.GetComponent<UISprite>().spriteName = "G_" + (i + 1);
                ItemList[i].ani.namePrefix = "G_";
            }
        }
        else
        {
            // GOLDPOINT and EVENT both land here: key widgets are hidden and the draw button is
            // re-centred, because these draws are paid in currency only.
            Title.text = Localization.Get("LS_LBL_EVENT_LUCKY");
            Key_Img2.gameObject.SetActive(false);
            KeyBox.gameObject.SetActive(false);
            Btn_Lucky.transform.Find("Count").gameObject.SetActive(false);
            Btn_Lucky.transform.Find("Title").gameObject.transform.localPosition = Vector3.zero;
            // These layout changes are never undone here, so the same instance does not revert
            // them if shown for a key tab later.
            Btn_Lucky.transform.localPosition = new Vector3(0, -404, 0);

            Title_Desc.text = Localization.Get("LP_LBL_DESC3");

            for (int i = 0; i < 16; i++)
            {
                ItemList[i].ani.gameObject.GetComponent<UISprite>().spriteName = "G_" + (i + 1);
                ItemList[i].ani.namePrefix = "G_";
            }

        }

        tab = t;

        // Flags the first board of this opening for the action-0 log.
        bShowLog = true;
        updateBoard(false, true);
        this.Show();
    }

    /// <summary>
    /// Spins the loading icon 30 degrees every 1/30 s, about 900 degrees per second, and never ends
    /// on its own; onHide's StopAllCoroutines ends it.
    /// </summary>
    private IEnumerator LoadingAni()
    {
        float loadingTime = 1f / 30f;
        float ratio = 0;
        while (true)
        {
            ratio += 30;
            Loading.transform.rotation = Quaternion.Euler(0, 0, -ratio);
            yield return new WaitForSeconds(loadingTime);
        }
    }

    // The idle highlight again, from the cell ExitAni has just reset it to.
    void onPlayAnimation() { CPopupManager.Instance.StartCoroutine(Rnd_Ani()); }

    /// <summary>
    /// Called when the box animation is over: it removes the box, drops Lucky so OnUpdate returns
    /// to idle, restarts the highlight from the first rand2 position and re-enables input.
    /// </summary>
    public void ExitAni()
    {
        UnityEngine.Object.Destroy(Box);
        Box = null;
        Lucky = false;
        aaa = 0;

        foreach (ItemProduct coItem in ItemList)
        {
            coItem.ani.gameObject.SetActive(false);
        }

        onPlayAnimation();

        Btn_Renewal_Now.enabled = true;
        Btn_Close.enabled = true;
        backToClose = true;
        Btn_Lucky.GetComponent<BoxCollider>().enabled = true;
        Btn_Active(true);
    }

    /// <summary>
    /// Requests the current tab's board with flag N, P, G or E; the reply goes to
    /// onLotteryBoardList. Buttons stay disabled until the reply arrives.
    /// </summary>
    public void updateBoard(bool isForceUpdate, bool isMain = false)
    {
        Btn_Active(false);
        // Stops the countdown so TimeUpdate cannot fire another request while this one is pending.
        restTime = DateTime.MinValue;
        Loading.SetActive(true);
        CPopupManager.Instance.StartCoroutine(LoadingAni());

        if (tab == TAB.PREMIUM)
        {
            BP2Net.Instance.LotteryBoardList("P", isForceUpdate, isMain, this.onLotteryBoardList);
        }
        else if (tab == TAB.NORMAL)
        {
            BP2Net.Instance.LotteryBoardList("N", isForceUpdate, isMain, this.onLotteryBoardList);
        }
        else if (tab == TAB.GOLDPOINT)
        {
            BP2Net.Instance.LotteryBoardList("G", isForceUpdate, isMain, this.onLotteryBoardList);
        }
        else if (tab == TAB.EVENT)
        {
            BP2Net.Instance.LotteryBoardList("E", isForceUpdate, isMain, this.onLotteryBoardList);
        }
    }

    /// <summary>
    /// Every reply re-enables the buttons. Only code 1 hides the spinner and builds the board; -2
    /// and -3 open the gold or jewel store, and other codes change nothing else.
    /// </summary>
    private void onLotteryBoardList(int retCode, JSONNode data)
    {
        Btn_Active(true);
        if (retCode == 1)
        {
            CPopupManager.Instance.StopCoroutine(LoadingAni());
            Loading.SetActive(false);

            this.updateBoard(data);
        }
        else if (retCode == -2)
        {
            CBuyManager.Instance.showStorePopup(CBuyManager.BUYTYPE.GOLD);
        }
        else if (retCode == -3)
        {
            CBuyManager.Instance.showStorePopup(CBuyManager.BUYTYPE.JEWEL);
        }
    }

    /// <summary>
    /// Builds the board from the server reply. It sets each cell through setCell, restarts the
    /// countdown, resets restCount and reshuffles the highlight order.
    /// </summary>
    private void updateBoard(JSONNode data)
    {
        int ucColidx;
        int ucRowidx;

        char[] delimiter0 = new char[] { '*', ',' };
        char[] delimiter1 = new char[] { '^' };
        string display_type = (string)data["display_type"];

        // display_type gives columns then rows, split on '*' or ','; "4*4" gives 4 columns and 4
        // rows.
        string[] token0 = display_type.Split(delimiter0);
        ucColidx = int.Parse(token0[0]);
        ucRowidx = int.Parse(token0[1]);

        string item_list = (string)data["item_list"];

        // Cells are also separated by '*' or ','. Each cell is a '^' list read by setCell, such as
        // "1^0^500^0^0^1" for 500 gold that has already been drawn.
        string[] token1 = item_list.Split(delimiter0);
        string draw_list = (string)data["draw_list"];
        this.itemTypeForLog = string.Empty;
        this.rowIdxForLog = string.Empty;
        this.amountForLog = string.Empty;
        this.param1ForLog = string.Empty;

        // Recounted from zero because setCell increments it for every cell whose drawn flag is 1.
        lotteryTimes = 0;

        int k = 0;
        for (int j = 0; j < ucRowidx; ++j)
        {
            for (int i = 0; i < ucColidx; i++)
            {
                // Extra grid positions beyond the item list are skipped without advancing k, so k
                // ends as the number of cells actually filled.
                if (k >= token1.Length)
                    continue;

                ItemList[k].ani.gameObject.SetActive(false);
                ItemList[k].Check.SetActive(false);
                ItemList[k].Check2.SetActive(false);
                ItemList[k].Type.gameObject.SetActive(false);
                this.setCell(i, j, k, token1[k].Split(delimiter1));
                k++;
            }
        }

        // The countdown is relative to the local clock: limit_time 3725 seconds shows 01:02:05.
        restTime = DateTime.Now.AddSeconds(data["limit_time"].AsInt);
        restCount = data["cnt_max"].AsInt;

        int nRand2Length = k;

        // The array is allocated on the first board only; later boards reuse it and refill only
        // its first k entries.
        if (rand2 == null)
            rand2 = new int[nRand2Length];

        for (int i = 0; i < nRand2Length; i++)
        {
            rand2[i] = -1;
        }

        // Rejection sampling: each slot redraws until its value is unique. Random.Range with int
        // arguments excludes the upper bound, so the k slots end as a permutation of 0..k-1.
        for (int i = 0; i < nRand2Length; i++)
        {
            rand2[i] = UnityEngine.Random.Range(0, nRand2Length);
            int ndUll = 0;

            for (int j = 0; j < i; j++)
            {
                if (rand2[j] == rand2[i])
                {
                    ndUll = 1;
                    break;
                }
            }

            if (ndUll == 1)
                i--;
        }

        if (this.bShowLog)
        {
            this.bShowLog = false;
            // NORMAL logs "N", EVENT logs "E", and every other tab, GOLDPOINT included, logs "P".
            String sServerFlag = "P";
            if (tab == TAB.NORMAL)
            {
                sServerFlag = "N";
            }
            else if (tab == TAB.EVENT)
            {
                sServerFlag = "E";
            }
            BP2Net.Instance.collectLogDataLottery(0, sServerFlag, this.itemTypeForLog, this.rowIdxForLog, this.amountForLog, this.param1ForLog);
        }
    }

    /// <summary>
    /// Fills cell m from one '^'-split entry: fields 0, 1, 2, 4 and 5 are item type, row index,
    /// amount, param1 and the drawn flag. All five must parse as integers, or int.Parse throws.
    /// </summary>
    private void setCell(int x, int y, int m, string[] tokens)
    {
        int ucItemtype = 0;
        int ucRowidx;
        int nAmount;
        int nParam1 = 0;
        ucItemtype = int.Parse(tokens[0]);
        ucRowidx = int.Parse(tokens[1]);
        nAmount = int.Parse(tokens[2]);
        nParam1 = int.Parse(tokens[4]);

        UIAtlas dstAtlas = null;
        string strSprite = string.Empty;
        string strText = string.Empty;
        int iWidth = 92;
        int iHeight = 109;

        // A drawn flag of 1 dims the cell, shows Check and counts toward lotteryTimes; any other
        // value restores full colour.
        if (int.Parse(tokens[5]) == 1)
        {
            ItemList[m].Item_Img.color = new Vector4(0.2f, 0.2f, 0.2f, 0.6f);

            ItemList[m].Item_BG.color = new Color(0.5f, 0.5f, 0.5f, 0.4f);
            ItemList[m].Check.SetActive(true);
            ItemList[m].Check2.SetActive(false);

            lotteryTimes++;
        }
        else
        {
            ItemList[m].Item_Img.color = Vector4.one;
            ItemList[m].Item_BG.color = Vector4.one;
            ItemList[m].Check.SetActive(false);
            ItemList[m].Check2.SetActive(false);
        }

        JSONArray org_ch = null;
        if (ucItemtype == 4 || ucItemtype == 11) // character
        { // 추첨된 캐릭터가 유저가가지고있는 캐릭터이면
            // A character counts as maxed when the owned copy's level equals the length of its
            // data array. A maxed character is swapped for the tab's
            // replaceBuyType/replaceBuyValue reward with row -1.
            org_ch = BP2Net.FindCharacter(ucRowidx);

            BP2NetUser.Character yo = BP2NetUser.Instance.FindCharacterInInventory(org_ch[0]["chIdx"].AsInt);
            if (yo != null && yo.level == (org_ch[0]["data"].AsArray.Count))
            {
                ucItemtype = Lottery_Config["static_tbl_lottery_config"][(int)tab]["replaceBuyType"].AsInt;
                ucRowidx = -1;
                nAmount  = Lottery_Config["static_tbl_lottery_config"][(int)tab]["replaceBuyValue"].AsInt;
            }
        }
        else if (ucItemtype == 5 || ucItemtype == 12) //pet
        { // 추첨된 펫이 유저가가지고있는 펫이면
            // The pet row is wrapped in an array so the switch below can read it through
            // org_ch[0], the same way as a character.
            org_ch = new JSONArray();
            org_ch.Add(BP2Net.Instance.tblPet["Pets"][ucRowidx]);
            BP2NetUser.Pet pet = BP2NetUser.Instance.FindPetInInventory(ucRowidx);

            if (pet != null)
            {
                if (nParam1 == 0) // shot
                {
                    // A pet weapon is maxed at (data count - 1) / 2; a data array of 11 entries
                    // gives a maximum of 5. param1 picks the shot or the laser level to compare.
                    if (pet.shotLevel == (org_ch[0]["data"].AsArray.Count - 1) / 2)
                    {
                        ucItemtype = Lottery_Config["static_tbl_lottery_config"][(int)tab]["replaceBuyType"].AsInt;
                        ucRowidx = -1;
                        nAmount = Lottery_Config["static_tbl_lottery_config"][(int)tab]["replaceBuyValue"].AsInt;
                    }
                }
                else if (nParam1 == 1) // laser
                {
                    if (pet.laserLevel == (org_ch[0]["data"].AsArray.Count - 1) / 2)
                    {
                        ucItemtype = Lottery_Config["static_tbl_lottery_config"][(int)tab]["replaceBuyType"].AsInt;
                        ucRowidx = -1;
                        nAmount = Lottery_Config["static_tbl_lottery_config"][(int)tab]["replaceBuyValue"].AsInt;
                    }
                }
            }
        }

        // Uses the type after any substitution, so a maxed prize is drawn as its replacement, for
        // example gold.
        switch ((int)ucItemtype)
        {
            case 4: // character
            case 11:
                strSprite = "S_" + (string)org_ch[0]["ename"];
                strText = org_ch[0]["name" + BP2NetUser.Instance.LanguagePostfix];
                dstAtlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_Char_1");
                iWidth = 109;
                iHeight = 95;

                break;
            case 5: // pet
            case 12:
                strSprite = "S_" + (string)org_ch[0]["ename"];
                strText = org_ch[0]["name" + BP2NetUser.Instance.LanguagePostfix];
                dstAtlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_Pet_1");
                iWidth = 109;
                iHeight = 95;

                // Only pets show the Type badge, shot for param1 0 and laser for any other value.
                this.ItemList[m].Type.gameObject.SetActive(true);
                if (nParam1 == 0)
                    this.ItemList[m].Type.spriteName = "icon_text_shot";
                else
                    this.ItemList[m].Type.spriteName = "icon_text_laser";
                SolteZo.CSolteZo.DebugLog("CLucky_Pannel::setCell() - pet name = " + strText + ", weaponType = " + nParam1);
                break;

            case 6: // minimon
                strSprite = "H_" + (string)BP2Net.Instance.tblMiniPet["MiniPets"][ucRowidx]["ename"];
                strText = BP2Net.Instance.GetLangText(BP2Net.Instance.tblMiniPet["MiniPets"][ucRowidx]["idxTxtName"].AsInt);
                dstAtlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_Pet_1");
                iWidth = 92;
                iHeight = 109;
                break;
            case 1: // gold
                strSprite = "gift_1";
                // English puts the amount first ("500 Gold"); every other language puts the label
                // first ("Gold 500"). The same rule holds for jewels, larva and both key kinds.
                if ("EN".Equals(BP2NetUser.Instance.Language.ToUpper()))
                    strText = nAmount + " " + Localization.Get("LBL_GOLD");
                else
                    strText = Localization.Get("LBL_GOLD") + " " + nAmount;

                dstAtlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_1");
                iWidth = 98;
                iHeight = 94;
                break;
            case 2: // jewel
                strSprite = "gift_2";
                if ("EN".Equals(BP2NetUser.Instance.Language.ToUpper()))
                    strText = nAmount + " " + Localization.Get("LBL_JEWEL");
                else
                    strText = Localization.Get("LBL_JEWEL") + " " + nAmount;

                dstAtlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_1");
                iWidth = 98;
                iHeight = 94;
                break;
            case 3: // larva
                strSprite = "item_Larva03";
                if ("EN".Equals(BP2NetUser.Instance.Language.ToUpper()))
                    strText = nAmount + " " + Localization.Get("LR_LBL_LARVA");
                else
                    strText = Localization.Get("LR_LBL_LARVA") + " " + nAmount;

                dstAtlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_1");
                iWidth = 98;
                iHeight = 110;
                break;
            case 7: // pet spirit
                strSprite = "icon_jungsu_on";
                strText = string.Format(Localization.Get("SS_LBL_OWN_SPIRIT"), BP2Net.Instance.GetLangText(BP2Net.Instance.tblPet["Pets"][ucRowidx]["idxTxtName"].AsInt));

                dstAtlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_1");
                iWidth = 84;
                iHeight = 109;
                break;
            case 8: // normal item
                // Normal items map straight to sprite gift_<row>; rows up to 6 use the smaller
                // 100x95 size.
                strSprite = "gift_" + ucRowidx;
                strText = BP2Net.Instance.GetItemName(ucRowidx);

                dstAtlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_2");
                if (ucRowidx <= 6)
                {
                    iWidth = 100;
                    iHeight = 95;
                }
                else
                {
                    iWidth = 105;
                    iHeight = 135;
                }
                break;
            case 13:  // pullout key gold
                strSprite = "pullout_key_gold";
                if ("EN".Equals(BP2NetUser.Instance.Language.ToUpper()))
                    strText = nAmount + " " + Localization.Get("LR_LBL_GOLDKEY");
                else
                    strText = Localization.Get("LR_LBL_GOLDKEY") + " " + nAmount;

                dstAtlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_2");
                iWidth = 109;
                iHeight = 100;
                break;
            case 14:   // pullout key silver
                strSprite = "pullout_key_silver";
                if ("EN".Equals(BP2NetUser.Instance.Language.ToUpper()))
                    strText = nAmount + " " + Localization.Get("LR_LBL_SILVERKEY");
                else
                    strText = Localization.Get("LR_LBL_SILVERKEY") + " " + nAmount;

                dstAtlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_2");
                iWidth = 109;
                iHeight = 100;
                break;
            case 15:   // pullout special keyword
                strSprite = "gift_special";
                strText = Localization.Get("STORE_LBL_SPECIALMATCH") + " " + nAmount;

                dstAtlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_2");
                iWidth = 109;
                iHeight = 50;
                break;
            case 99:
                int ndIndex = -1;

                // Finds the set-table entry whose idx matches the row. Only idx 1, 77 and 78 get a
                // sprite and name; any other match leaves the cell with no atlas, an empty sprite
                // and the default 92x109 size.
                for (int i = 0; i < BP2Net.Instance.baseData["static_tbl_settable"].Count; i++)
                {
                    if (BP2Net.Instance.baseData["static_tbl_settable"][i]["idx"].AsInt == ucRowidx)
                    {                        
                        ndIndex = i;
                        break;
                    }
                }

                if (BP2Net.Instance.baseData["static_tbl_settable"][ndIndex]["idx"].AsInt == 1)
                {
                    dstAtlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_2");
                    strSprite = "gift_6";
                    strText = BP2Net.Instance.baseData["static_tbl_settable"][ndIndex]["name" + BP2NetUser.Instance.LanguagePostfix];
                    iWidth = 121;
                    iHeight = 107;
                }
                else if (BP2Net.Instance.baseData["static_tbl_settable"][ndIndex]["idx"].AsInt == 77)
                {
                    dstAtlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_2");
                    strSprite = "gift_10";
                    strText = BP2Net.Instance.baseData["static_tbl_settable"][ndIndex]["name" + BP2NetUser.Instance.LanguagePostfix];
                    iWidth = 121;
                    iHeight = 107;
                }
                else if (BP2Net.Instance.baseData["static_tbl_settable"][ndIndex]["idx"].AsInt == 78)
                {
                    dstAtlas = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_2");
                    strSprite = "gift_11";
                    strText = BP2Net.Instance.baseData["static_tbl_settable"][ndIndex]["name" + BP2NetUser.Instance.LanguagePostfix];
                    iWidth = 121;
                    iHeight = 107;
                }
                break;
            default:
                // Unknown types leave the atlas null and clear the sprite and label, but the cell
                // is still shown.
                strSprite = string.Empty;
                strText = string.Empty;
                break;
        }

        ItemList[m].Item_Img.atlas = dstAtlas;
        ItemList[m].Item_Img.spriteName = strSprite;
        ItemList[m].Item_Img.width = iWidth;
        ItemList[m].Item_Img.height = iHeight;
        ItemList[m].Item_Name.text = strText;
        ItemList[m].root.SetActive(true);

        // Cell 0 restarts the log strings and later cells append ",value". A board of types 1 then
        // 4 therefore logs "1,4".
        if (m > 0)
        {
            this.itemTypeForLog = this.itemTypeForLog + "," + ucItemtype;
            this.rowIdxForLog = this.rowIdxForLog + "," + ucRowidx;
            this.amountForLog = this.amountForLog + "," + nAmount;
            this.param1ForLog = this.param1ForLog + "," + nParam1;
        }
        else
        {
            this.itemTypeForLog = ucItemtype.ToString();
            this.rowIdxForLog = ucRowidx.ToString();
            this.amountForLog = nAmount.ToString();
            this.param1ForLog = nParam1.ToString();
        }
    }

    /// <summary>
    /// Shows the remaining time as HH:MM:SS from the TimeSpan's hour, minute and second parts, so
    /// whole days are not displayed.
    /// </summary>
    private void TimeUpdate()
    {
        if (restTime > DateTime.MinValue)
        {
            TimeSpan delta = (restTime - DateTime.Now);

            // Once the deadline passes, a fresh board is requested. updateBoard clears restTime
            // first, so only one request goes out before the reply sets a new deadline.
            if (delta.Ticks < 0)
            {
                updateBoard(false, false);
                return;
            }
            _Time.text = string.Format("{0:D2}:{1:D2}:{2:D2}", delta.Hours, delta.Minutes, delta.Seconds);
        }
        else
        {
            _Time.text = "00:00:00";
        }
    }

    /// <summary>
    /// Asks the user to confirm an immediate board renewal at the tab's rightNowRenew price;
    /// onForceRefreshSuccess acts on the answer.
    /// </summary>
    private void onClick_Renewal()
    {
        string strIcon;
        string strMessage;

        int nRenewalIndex = -1;
        if (tab == TAB.PREMIUM)
        {
            nRenewalIndex = 1;
        }
        else if (tab == TAB.NORMAL)
        {
            nRenewalIndex = 0;
        }
        else if (tab == TAB.GOLDPOINT)
        {
            nRenewalIndex = 2;
        }
        else if (tab == TAB.EVENT)
        {
            nRenewalIndex = 3;
        }

        int iPrice = Lottery_Config["static_tbl_lottery_config"][nRenewalIndex]["rightNowRenewBuyValue"].AsInt;
        // A negative configured price is shown and charged as 0.
        if (iPrice < 0)
            iPrice = 0;

        int iRenewalBuyType = Lottery_Config["static_tbl_lottery_config"][nRenewalIndex]["rightNowRenewBuyType"].AsInt;
        // Renewal buy type 3 means jewels and 2 means gold; any other type leaves the icon and
        // message empty.
        if (iRenewalBuyType == 3) // jewel
        {
            strIcon = "icon_jewel";
            strMessage = string.Format(Localization.Get("STR_REFRESH_BOARD"), Localization.Get("LBL_JEWEL"), iPrice);
        }
        else if (iRenewalBuyType == 2) // gold
        {
            strIcon = "icon_gold";
            strMessage = string.Format(Localization.Get("STR_REFRESH_BOARD"), Localization.Get("LBL_GOLD"), iPrice);
        }
        else
        {
            strIcon = string.Empty;
            strMessage = string.Empty;
        }

        CAlert Alert = new CAlert();
        Alert.SetButtonType(CAlert.BTN_TYPE.BTN_TYPE_REFRESH, strIcon, iPrice);
        Alert.OnSuccess += onForceRefreshSuccess;
        Alert.Show(Localization.Get("LS_LBL_LUCKY_RENEWAL"), strMessage);
    }

    /// <summary>
    /// Only closeReason 2 forces a board refresh with isForceUpdate true; any other close leaves
    /// the board as it is.
    /// </summary>
    public void onForceRefreshSuccess(CPopupManager.CPopupBase p)
    {
        if (p != null)
        {
            p.OnHide -= onForceRefreshSuccess;
            if (((CAlert)p).closeReason == 2)
            {
                restTime = DateTime.MinValue;
                updateBoard(true, false);
            }
        }
    }

    /// <summary>
    /// Chooses between a key draw (price 1, key icon) and a currency draw priced by
    /// getLotteryPrice, then opens the confirm alert.
    /// </summary>
    void onClick_Lucky()
    {
        string message = null;
        string icon = null;
        int price = 0;

        if (tab == TAB.PREMIUM)
        {
            if (BP2NetUser.Instance.goldKey > 0)
            {
                message = string.Format(Localization.Get("LA_LBL_LUCKY_DESC2"), Localization.Get("LR_LBL_GOLDKEY"));
                icon = "icon_key_002";
                price = 1;

                showLotteryAlert(message, icon, price);
            }
            else
            {
                message = string.Format(Localization.Get("LA_LBL_LUCKY_DESC1"), Localization.Get("LR_LBL_GOLDKEY"));
                icon = "icon_jewel";
                price = getLotteryPrice(tab);

                showLotteryAlert(message, icon, price);
            }
        }

        else if (tab == TAB.NORMAL)
        {
            if (BP2NetUser.Instance.silverKey > 0)
            {
                message = string.Format(Localization.Get("LA_LBL_LUCKY_DESC2"), Localization.Get("LR_LBL_SILVERKEY"));
                icon = "icon_key_001";
                price = 1;

                showLotteryAlert(message, icon, price);
            }

            else
            {
                message = string.Format(Localization.Get("LA_LBL_LUCKY_DESC1"), Localization.Get("LR_LBL_SILVERKEY"));
                icon = "icon_gold";
                price = getLotteryPrice(tab);

                showLotteryAlert(message, icon, price);
            }
        }
        else
        {
            // GOLDPOINT and EVENT have no key and are always priced in jewels.
            message = string.Format(Localization.Get("LA_LBL_LUCKY_DESC2"), Localization.Get("LBL_JEWEL"));
            icon = "icon_jewel";
            price = getLotteryPrice(tab);

            showLotteryAlert(message, icon, price);
        }
    }

    /// <summary>
    /// Opens the draw confirmation; OnClickLottery receives the OK. The icon name decides the path:
    /// a name with "key" marks a key draw, any other a currency draw.
    /// </summary>
    public void showLotteryAlert(string strMent, string strIcon, int nPrice)
    {
        string title;
        if (tab == TAB.PREMIUM) {
            title = Localization.Get("LS_LBL_PREMIUM_LUCKY");
        } else if (tab == TAB.NORMAL) {
            title = Localization.Get("LS_LBL_NORMAL_LUCKY");
        } else {
            title = Localization.Get("LS_LBL_EVENT_LUCKY");
        }


        CAlert Alert = new CAlert();
        Alert.OnSuccess += OnClickLottery;

        // Currency draws carry the buy type and price as extras, GOLD when the icon mentions gold
        // and JEWEL otherwise; OnClickLottery checks for those extras to tell the two paths apart.
        if (strIcon.Contains("key") == false)
        {
            CBuyManager.BUYTYPE iBuyType;
            if (strIcon.Contains("gold"))
            {
                iBuyType = CBuyManager.BUYTYPE.GOLD;
            }
            else
            {
                iBuyType = CBuyManager.BUYTYPE.JEWEL;
            }
            Alert.setExtra("type", (int)iBuyType);
            Alert.setExtra("amount", nPrice);
        }
        else
        {
            // Key draws carry no extras; this alert is later passed to requestLottery, which plays
            // the key effect on it and then hides it.
            Alert.setHandlerNotDestroy(true);
        }

        Alert.SetButtonType(CAlert.BTN_TYPE.BTN_TYPE_LOTTERY, strIcon, nPrice);
        Alert.Show(title, strMent);
        Alert = null;
    }

    /// <summary>
    /// Each comma-separated buy_info entry belongs to one draw number, and field 2 of its '^' list
    /// is the price. For example, "a^b^100,a^b^300" with lotteryTimes 1 gives 300.
    /// </summary>
    public int getLotteryPrice(TAB selTab)
    {
        int price = 0;
        char[] delimiters0 = new char[] { ',' };
        char[] delimiters1 = new char[] { '^' };
        string[] token0 = null;
        string[] token1 = null;

        if (selTab == TAB.PREMIUM) {
            token0 = ((string)Lottery_Config["static_tbl_lottery_config"][1]["buy_info"]).Split(delimiters0);
        } else if (selTab == TAB.NORMAL) {
            token0 = ((string)Lottery_Config["static_tbl_lottery_config"][0]["buy_info"]).Split(delimiters0);
        } else if (selTab == TAB.GOLDPOINT) {
            token0 = ((string)Lottery_Config["static_tbl_lottery_config"][2]["buy_info"]).Split(delimiters0);
        } else if (selTab == TAB.EVENT) {
            token0 = ((string)Lottery_Config["static_tbl_lottery_config"][3]["buy_info"]).Split(delimiters0);
        }

        // lotteryTimes must be less than the number of entries, or the index throws.
        token1 = token0[lotteryTimes].Split(delimiters1);
        price = Convert.ToInt32(token1[2]);
        return price;
    }

    /// <summary>
    /// Currency draws go through an asset check first; key draws log action 1 and request the draw
    /// at once, handing the alert over for the key effect.
    /// </summary>
    public void OnClickLottery(CAlert popup)
    {
        popup.OnSuccess -= OnClickLottery;

        Btn_Active(false);

        object objExtra = popup.getExtra("type");
        if (objExtra != null)
        {
            int iBuyType = (int)objExtra;
            int nPrice = (int)popup.getExtra("amount");

            CPopupManager.Instance.StartCoroutine(onCheckEnoughAsset(iBuyType, nPrice));
        }
        else
        {
            // key 사용을 위한 팝업에서 OK(타이틀), 보내기 까지 누른 상태
            string serverFlag = "P";
            // Only NORMAL logs "N" on this key path; premium logs "P".
            if (tab == TAB.NORMAL)
            {
                serverFlag = "N";
            }
            BP2Net.Instance.collectLogDataLottery(1, serverFlag, this.itemTypeForLog, this.rowIdxForLog, this.amountForLog, this.param1ForLog);
            SolteZo.CSolteZo.DebugLog("CLucky_Pannel::OnClickLottery() - 뽑기 클릭시 : 열쇠로 뽑기");
            CPopupManager.Instance.StartCoroutine(requestLottery(popup)); // popup ok tap -> 열쇠사용
        }
    }

    /// <summary>
    /// The 0.3s wait lets the alert close before the asset check runs. If the check fails, the
    /// buttons stay enabled and no request is sent.
    /// </summary>
    private IEnumerator onCheckEnoughAsset(int buyType, int nPrice)
    {
        yield return new WaitForSeconds(0.3f);
        Btn_Active(true);

        if (CBuyManager.Instance.checkEnoughAsset((CBuyManager.BUYTYPE)buyType, nPrice))
        {
            string serverFlag = "P";
            if (tab == TAB.NORMAL)
            {
                serverFlag = "N";
            }
            else if (tab == TAB.GOLDPOINT)
            {
                serverFlag = "G";
            }
            else if (tab == TAB.EVENT)
            {
                serverFlag = "E";
            }
            BP2Net.Instance.collectLogDataLottery(1, serverFlag , this.itemTypeForLog, this.rowIdxForLog, this.amountForLog, this.param1ForLog);
            // Input is locked again only once the draw is actually requested.
            Btn_Active(false);
            CPopupManager.Instance.StartCoroutine(requestLottery(null)); //배너에서진행하는 상황 -> 재화가진행되는 배너의 경우
        }
    }

    /// <summary>
    /// Starts another draw without the confirm alert when a key is available, and falls back to the
    /// currency alert when none is. Only NORMAL and PREMIUM are handled; other tabs do nothing.
    /// </summary>
    public void requestReTryLottery()
    {
        SolteZo.CSolteZo.DebugLog("CLucky_Pannel::requestReTryLottery() - 한번 더 뽑기!!!!!!!!!!");
        string message = null;
        string icon = null;
        int price = 0;

        // With no draws left, the count-over alert opens, and closing it reloads the board through
        // onHideCloseRefresh.
        if (current.restCount <= 0)
        {
            CAlert Alert = CPopupManager.Instance.CreateAlert();
            Alert.OnHide += this.onHideCloseRefresh;
            Alert.Show(Localization.Get("TITLE_NOTIFICATION"), Localization.Get("STR_COUNT_OVER"));
            return;
        }

        if (tab == TAB.NORMAL)
        {
            SolteZo.CSolteZo.DebugLog("CLucky_Pannel::requestReTryLottery() ---------BP2NetUser.Instance.silverKey : " + BP2NetUser.Instance.silverKey);
            if (BP2NetUser.Instance.silverKey > 0)
            {
                // Key draws skip the alert and go straight to the server, with the draw count read
                // from current.
                CBuyManager.Instance.Lottery('N', current.lotteryTimes, onLotteryBoard, this.Lottery_Config);
            }

            else // 열쇠가 없을 경우
            {
                message = string.Format(Localization.Get("LA_LBL_LUCKY_DESC1"), Localization.Get("LR_LBL_SILVERKEY"));
                icon = "icon_gold";
                price = current.getLotteryPrice(TAB.NORMAL);

                showLotteryAlert(message, icon, price);
            }
        }

        else if (tab == TAB.PREMIUM)
        {
            SolteZo.CSolteZo.DebugLog("CLucky_Pannel::requestReTryLottery() ------ BP2NetUser.Instance.goldKey : " + BP2NetUser.Instance.goldKey);
            if (BP2NetUser.Instance.goldKey > 0)
            {
                CBuyManager.Instance.Lottery('P', current.lotteryTimes, onLotteryBoard, this.Lottery_Config);
            }
            else
            {
                message = string.Format(Localization.Get("LA_LBL_LUCKY_DESC1"), Localization.Get("LR_LBL_GOLDKEY"));
                icon = "icon_jewel";
                price = current.getLotteryPrice(TAB.PREMIUM);

                showLotteryAlert(message, icon, price);
            }
        }
    }

    /// <summary>
    /// After an alert closes: with no draws left it shows the count-over alert, otherwise it
    /// reloads the board and clears all cell overlays.
    /// </summary>
    private void onHideCheckRefresh(CPopupManager.CPopupBase p)
    {
        p.OnHide -= this.onHideCheckRefresh;

        if (restCount == 0)
        {
            CAlert Alert = CPopupManager.Instance.CreateAlert();
            Alert.OnHide += this.onHideCloseRefresh;
            Alert.Show(Localization.Get("TITLE_NOTIFICATION"), Localization.Get("STR_COUNT_OVER"));
        }
        else
        {
            updateBoard(false, false);

            foreach (ItemProduct coItem in ItemList)
            {
                coItem.ani.gameObject.SetActive(false);
                coItem.Check.SetActive(false);
                coItem.Check2.SetActive(false);
                coItem.Type.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reloads the board and clears every overlay at once; the reply's setCell sets Check again for
    /// drawn cells.
    /// </summary>
    private void onHideCloseRefresh(CPopupManager.CPopupBase p)
    {
        p.OnHide -= this.onHideCloseRefresh;
        updateBoard(false, false);

        foreach (ItemProduct coItem in ItemList)
        {
            coItem.ani.gameObject.SetActive(false);
            coItem.Check.SetActive(false);
            coItem.Check2.SetActive(false);
            coItem.Type.gameObject.SetActive(false);
        }

        
    }

    /// <summary>
    /// Locks the alert's close and back buttons, then plays the gold or silver key effect on its OK
    /// icon for 1.5s. The gold effect is chosen by the icon sprite icon_key_002.
    /// </summary>
    IEnumerator keyAnimation(CAlert popup)
    {
        SolteZo.CSolteZo.DebugLog("CLucky_Pannel::keyAnimation() - ###### keyAnimation ########");

        if (popup == null)
            yield return null;

        popup.btnClose.GetComponent<BoxCollider>().enabled = false;
        popup.backToClose = false;
        Btn_Active(false);
       
        if (popup.m_goBtnOkIcon.transform.Find("Icon").GetComponent<UISprite>().spriteName == "icon_key_002")
        {
            popup.m_goBtnOkIcon.transform.Find("Effect_GoldKey").gameObject.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            popup.m_goBtnOkIcon.transform.Find("Effect_GoldKey").gameObject.SetActive(false);
        }
        
        else
        {
            popup.m_goBtnOkIcon.transform.Find("Effect_SilverKey").gameObject.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            popup.m_goBtnOkIcon.transform.Find("Effect_SilverKey").gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Sends the draw for the current tab with the current lotteryTimes; the reply goes to
    /// onLotteryBoard.
    /// </summary>
    private IEnumerator requestLottery(CAlert popup)
    {

        SolteZo.CSolteZo.DebugLog("CLucky_Pannel::requestLottery() - 뽑기 요청!!!!!!!!!!");
        Btn_Active(false);

        // 팝업에서 눌렀을 경우
        if (popup != null)
        {
            // From a key alert, the key effect finishes before the alert hides; the currency path
            // waits one frame instead.
            yield return CPopupManager.Instance.StartCoroutine(keyAnimation(popup));
            popup.Hide();
        }
        else
        {
            yield return null;
        }

        m_resultData = null;

        if (tab == TAB.PREMIUM)
        {
            SolteZo.CSolteZo.DebugLog("CLucky_Pannel::requestLottery() - 프리미엄 뽑기 : " + lotteryTimes);
            CBuyManager.Instance.Lottery('P', lotteryTimes, onLotteryBoard, this.Lottery_Config);
        }

        else if (tab == TAB.NORMAL)
        {
            SolteZo.CSolteZo.DebugLog("CLucky_Pannel::requestLottery() - 일반 뽑기 : " + lotteryTimes);
            CBuyManager.Instance.Lottery('N', lotteryTimes, onLotteryBoard, this.Lottery_Config);
        }
        else //event lotteryegg
        {
            SolteZo.CSolteZo.DebugLog("CLucky_Pannel::requestLottery() - 이벤트 뽑기 : " + lotteryTimes);
            if (tab == TAB.GOLDPOINT)
                CBuyManager.Instance.Lottery('G', lotteryTimes, onLotteryBoard, this.Lottery_Config);
            else if (tab == TAB.EVENT)
                CBuyManager.Instance.Lottery('E', lotteryTimes, onLotteryBoard, this.Lottery_Config);
        }
    }

    /// <summary>
    /// Locks or unlocks all input together: the draw button through its BoxCollider, renew and
    /// close through UIButton.enabled, and the back key through backToClose.
    /// </summary>
    private void Btn_Active(bool b)
    {
        Btn_Lucky.GetComponent<BoxCollider>().enabled = b;
        Btn_Renewal_Now.enabled = b;
        Btn_Close.enabled = b;
        backToClose = b;
    }

    /// <summary>
    /// On success, starts the sweep and the user data refresh; any other code is shown as a
    /// BP2Net.ERRORCODE alert.
    /// </summary>
    private void onLotteryBoard(int retCode, JSONNode data)
    {
        Debug.Log("retCode == " + retCode);

        if (retCode == 1)
        {
            CPopupManager.Instance.StartCoroutine(corutinePlayAnimation(data));
        }
        else
        {
            CPopupManager.Instance.ShowAlert((BP2Net.ERRORCODE)retCode);
        }
    }

    /// <summary>
    /// Stores the result, asks for fresh user data, then sets Lucky. Lucky is set right away, so
    /// the sweep in OnUpdate starts while the refresh is still pending.
    /// </summary>
    public IEnumerator corutinePlayAnimation(JSONNode resultdata)
    {
        yield return new WaitForSeconds(0.1f);

        if (resultdata != null)
        {
            this.m_resultData = resultdata;
            BP2Net.Instance.RefreshUserData(-1, this.onRefreshUserData);
        }

        Lucky = true;
    }

    /// <summary>
    /// PlayAnimation must run before the check below, because it fills m_resultdata from the stored
    /// response.
    /// </summary>
    private void onRefreshUserData(int retCode)
    {
        if (retCode == 1)
        {
            this.PlayAnimation(tab == TAB.PREMIUM, m_resultData);

            // Only character, pet or minimon prizes (types 4, 5, 6) notify the shop, and only
            // while the shop and its parent object exist.
            if (m_resultdata[0]["itemType"].AsInt == 4 ||
                m_resultdata[0]["itemType"].AsInt == 5 ||
                m_resultdata[0]["itemType"].AsInt == 6)
            {
                if (CShop.current != null && CShop.current.m_Parent != null)
                {
                    sendMessageData();
                }
            }

            m_resultData = null;
        }
    }

    /// <summary>
    /// Copies the first result's fields into a dictionary; Unity's SendMessage calls UpdateManager
    /// on each script on the shop's parent object with it.
    /// </summary>
    private void sendMessageData()
    {
        Dictionary<string, int> messageData = new Dictionary<string, int>();
        messageData.Add("itemType", m_resultdata[0]["itemType"].AsInt);
        messageData.Add("itemIdx", m_resultdata[0]["itemIdx"].AsInt);
        messageData.Add("isNew", m_resultdata[0]["isNew"].AsInt);
        messageData.Add("beLevel", m_resultdata[0]["beLevel"].AsInt);
        messageData.Add("afLevel", m_resultdata[0]["beLevel"].AsInt); // 2번 출력
        messageData.Add("weaponType", m_resultdata[0]["weaponType"].AsInt);
        messageData.Add("beWeaponLevel", m_resultdata[0]["beWeaponLevel"].AsInt);
        messageData.Add("afWeaponLevel", m_resultdata[0]["afWeaponLevel"].AsInt);

        CShop.current.m_Parent.SendMessage("UpdateManager", messageData);
    }

    void onClickBtnCancel()
    {
        Hide();
    }

    /// <summary>
    /// Refreshes the shop's ticket count on the way out.
    /// </summary>
    protected override void onHide()
    {
        isLottery = false;

        if (CShop.current != null)
            CShop.current.UpdateTicketCount();

        // Stops every coroutine on CPopupManager.Instance, including the spinner and highlight
        // loops and any that other code started there.
        CPopupManager.Instance.StopAllCoroutines();

        base.onHide();
    }

    /// <summary>
    /// Records a finished draw: one fewer draw left, one more draw made, so the next price comes
    /// from the next buy_info entry. It also stores the result array and refreshes the key count
    /// for key tabs.
    /// </summary>
    public void PlayAnimation(bool isPremium, JSONNode data)
    {
        this.restCount--;
        lotteryTimes++;

        SolteZo.CSolteZo.DebugLog(data);
        m_resultdata = data["resultData"].AsArray;

        if (this.tab == TAB.NORMAL)
        {
            m_lblKeyCount.text = BP2NetUser.Instance.silverKey.ToString();
        }
        else if (this.tab == TAB.PREMIUM)
        {
            m_lblKeyCount.text = BP2NetUser.Instance.goldKey.ToString();
        }
    }
}
