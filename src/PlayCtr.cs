/*
 * Runs a puzzle level of cups that hold water slots. It builds the cups from level config, lays
 * them out in a top row and a bottom row, labels them with numbers, and routes taps through
 * Selected to pour from one cup into another. Handlers registered in Start count the pours still
 * running, check for a win and check whether play is stuck after each PourWaterEvent. Each pour
 * pushes an undo record onto recessionStack for Recession to restore, and InitLevelCups clears
 * that stack. The static Ins lets panels call ReStart, NextLevel and AddNullCup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MintAnimation;
using DG.Tweening;
using UnityEngine.Events;

public class PlayCtr : MonoBehaviour 
{
     public TextAsset levelconfig;
    public MintAnimationComponent jump_but;
    public MintAnimationComponent addCup_but;
    public GameObject recessionAddTooltipView;
    /// <summary>
    /// 关卡text
    /// </summary>
    public Text levelid_text;
    /// <summary>
    /// 最里显示的金币文本
    /// </summary>
    public Text money_text;
    public Text recessionNum_Text;
    /// <summary>
    /// 存储关卡静态数据
    /// </summary>
    private GameLevelConfigs leveldata;
    /// <summary>
    /// 设置按钮
    /// </summary>
    public Button setting_But;
    /// <summary>
    /// 设置界面 关闭按钮 
    /// </summary>
    public Button close_But;
    /// <summary>
    /// Ctr单例
    /// </summary>
    public static PlayCtr Ins;
    /// <summary>
    /// 上面的父节点
    /// </summary>
    Transform topParent;
    /// <summary>
    /// 下面的父节点
    /// </summary>
    Transform bottomParent;
    /// <summary>
    /// 小spride父节点
    /// </summary>
    Transform serialParent;
    /// <summary>
    /// 存储撤销数据的栈构类
    /// </summary>
    class recession
    {
        /// <summary>
        /// one and two are the cups handed to the disposeCupModel callback in Selected. oneModel
        /// and twoModel are CupModels built from their water at that point, and Recession passes
        /// them back to SetInitialWater.
        /// </summary>
        public Cup one;
        public Cup two;
        public CupModel oneModel;
        public CupModel twoModel;
    }
    /// <summary>
    /// 存储撤销数据的栈
    /// </summary>
    Stack<recession> recessionStack = new Stack<recession>();
    /// <summary>
    /// 一关是否结算
    /// </summary>
    bool isSettlement;
    /// <summary>
    /// 正在倒水中的试管数量
    /// </summary>
    int beingDaoCupNum = 0;
    /// <summary>
    /// 声音开关
    /// </summary>
    public Toggle audio_T;
    /// <summary>
    /// 震动开关
    /// </summary>
    public Toggle shark_T;

    /// <summary>
    /// Holds the time of the last ReStart. Until the first ReStart it is the default DateTime, so
    /// that first ReStart is always more than 10 seconds later and opens StartBeforePanel.
    /// </summary>
    DateTime lateRsStartTime;
    private void Awake()
    {
       
        // The returned level is not kept; StartPlayGame fetches the current level again.
        LevelConfigManager.GetLevel(1);
        Ins = this;
        // Children of these two rows are the cups. Their combined child count is what AddNullCup
        // checks against the limit of 14.
        topParent = this.transform.Find("container/topParent");
        bottomParent = this.transform.Find("container/bottomParent");
        serialParent=transform.Find("numberParent");
    }
    private void Start()
    {
        // Both toggles show the inverse of the stored setting. audio_T is on when audio is off.
        // shark_T is on when SharkOn_Off is not 1, and the default is 1. Turning shark_T on stores
        // 0.
        audio_T.isOn = !AudioManager.Get.GetAudioOn_Off();
        shark_T.isOn = PlayerPrefs.GetInt("SharkOn_Off", 1) != 1;
        audio_T.onValueChanged.AddListener((b) =>
        {
            AudioManager.Get.SetAudioOn_Off(!b);
        });
        shark_T.onValueChanged.AddListener((b)=>
        {
            PlayerPrefs.SetInt("SharkOn_Off", b?0:1);
        });
        setting_But.onClick.AddListener(()=> 
        {
            Debug.Log(1111);
            // Grows the settings container from height 145 to 368 over 0.4 seconds. close_But
            // shrinks it back the same way.
            setting_But.transform.parent.GetComponent<RectTransform>().DOSizeDelta(new Vector2(133, 368), 0.4f, false);
            setting_But.gameObject.SetActive(false);
            close_But.gameObject.SetActive(true);
        });
        close_But.onClick.AddListener(()=> 
        {
            setting_But.transform.parent.GetComponent<RectTransform>().DOSizeDelta(new Vector2(133, 145), 0.4f, false);
            setting_But.gameObject.SetActive(true);
            close_But.gameObject.SetActive(false);
        });
        // Starts collapsed at 145 so the size matches the visible setting_But.
        setting_But.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(133, 145);
        setting_But.gameObject.SetActive(true);
        close_But.gameObject.SetActive(false);
        // Both handlers run on every PourWaterEvent and read levelAllCups. StartPlayGame fills
        // that list within this same call, because the coroutine adds the cups before its first
        // yield.
        TypeEventSystem.Register<PourWaterEvent>(WhetherVictory);
        TypeEventSystem.Register<PourWaterEvent>(CheckIsCanDao);
        TypeEventSystem.Register<CupFinish>(CupPourWaterEventFun);
        TypeEventSystem.Register<CupDao>(CupDaoEventFun);
        StartPlayGame();
        TypeEventSystem.Register<RefreshMoneny>(RefreshMoneyText);
        // RefreshMoneny is registered after the level starts and is sent once here so money_text
        // is filled at startup.
        TypeEventSystem.SendEvent<RefreshMoneny>();
        ATSDKManager.Get.ShowSplash();
        AudioManager.Get.PlayBg(AudioClipConfig.BgClip);
        ATSDKManager.Get.nativeBannerScene?.showAd();
        RefreshRecessionView();
        HttpTool.Get.RefreshApk();
    }
    /// <summary>
    /// 金币文本刷新
    /// </summary>
    /// <param name="_event"></param>
    private void RefreshMoneyText(RefreshMoneny _event)
    {
        money_text.text = _event.moneny.ToString();
    }
    /// <summary>
    /// 跳级按钮点击阶段
    /// </summary>
    public void JumpLevelButtonFunc()
    {
        // JumpLevel runs only inside the reward callback, after the statistics event is sent.
        ATSDKManager.Get.ShowRewardVideoAd(() =>
        {
            StatisticsManager.Get.SendEvent(StatisticsConfig.EventId.ClickJumpOverVideo);
            JumpLevel();
        });

    }
    /// <summary>
    /// 添加试管按钮点击阶段
    /// </summary>
    public void AddNullCupFunc()
    {
        // These checks are also made here so that no ad is shown when the cup could not be added:
        // none while a pour is counted as running, and none once both rows hold 14 cups.
        if (beingDaoCupNum > 0)
        {
            Tooltip.ShowTooltip("正在倒水，稍后在试");
            return;
        }
        if (topParent.childCount+ bottomParent.childCount>=14)
        {
            Tooltip.ShowTooltip("瓶子上限了");
            return;
        }
        ATSDKManager.Get.ShowRewardVideoAd(() =>
        {
            StatisticsManager.Get.SendEvent(StatisticsConfig.EventId.ClickTestTubeVideo);

            AddNullCup();
        });

    }
    /// <summary>
    /// Only opens the confirmation panel; the restart itself happens in ReStartPanel's OK handler.
    /// </summary>
    public void ReStartButtonFunc()
    {
        UIManager.Get.OpenUI<ReStartPanel>();
    }
    /// <summary>
    /// 撤销按钮
    /// </summary>
    public void RecessionButtonFun()
    {
        // A stored undo charge is spent only if Recession actually restored a pour. With no
        // charges left, the button instead offers a rewarded video that grants 5 charges and does
        // not undo anything.
        if (DataManager.Get.recessionNum > 0)
        {
            if (!Recession())
            {
                return;
            }
            DataManager.Get.recessionNum -= 1;
            RefreshRecessionView();
            return;
        }
        ATSDKManager.Get.ShowRewardVideoAd(() =>
        {
            StatisticsManager.Get.SendEvent(StatisticsConfig.EventId.ClickWithdrawVideo);

            DataManager.Get.recessionNum += 5;
            RefreshRecessionView();

        });

    }
    /// <summary>
    /// 刷新撤销显示
    /// </summary>
    void RefreshRecessionView()
    {
        recessionNum_Text.text = DataManager.Get.recessionNum.ToString();
        // At zero or below the add hint shows and the count badge hides; above zero it is the
        // other way round.
        recessionAddTooltipView.SetActive(DataManager.Get.recessionNum<=0);
        recessionNum_Text.transform.parent.gameObject.SetActive(DataManager.Get.recessionNum > 0);
    }

    /// <summary>
    /// 撤销
    /// </summary>
    /// <returns></returns>
    public bool Recession()
    {
        // Refuses while beingDaoCupNum is above zero, that is, while any pour is counted as
        // running.
        if (beingDaoCupNum > 0)
        {
            Tooltip.ShowTooltip("正在倒水，稍后在试");
            return false;
        }
        if (recessionStack.Count <= 0)
        {
            Debug.Log("没有能撤回的");
            Tooltip.ShowTooltip("没有能撤回的了");
            return false;
        }



        // Pops only the newest record, so each call undoes one pour, newest first, restoring both
        // cups involved.
        recession recession=recessionStack.Pop();
        recession.one.SetInitialWater(recession.oneModel);
        recession.two.SetInitialWater(recession.twoModel);
        Debug.Log("sss");
        return true;
    }
    /// <summary>
    /// 重新开始
    /// </summary>
    public void ReStart()
    {
        // Rebuilds the current level from config. This also empties the undo stack and sets
        // isSettlement back to false.
        InitLevelCups(LevelConfigManager.GetLevel(DataManager.Get.levelid));

        // Opens StartBeforePanel only if more than 10 seconds have passed since the last restart.
        // For example, with restarts at 0 s and 4 s, only the first opens it.
        if(System.DateTime.Now.Subtract(lateRsStartTime).TotalSeconds > 10)
        {
            UIManager.Get.OpenUI<StartBeforePanel>();
        }
        lateRsStartTime = System.DateTime.Now;

    }
    /// <summary>
    /// 游戏开始
    /// </summary>
    public void StartPlayGame()
    {
        // Level 1 starts without StartBeforePanel; every other level shows it first.
        if (DataManager.Get.levelid!=1)
        {
            UIManager.Get.OpenUI<StartBeforePanel>();
        }
        StatisticsManager.Get.StartLevel(DataManager.Get.levelid);
        InitLevelCups(LevelConfigManager.GetLevel(DataManager.Get.levelid));
    }
    /// <summary>
    /// 游戏关卡初始化及上下存储容器
    /// </summary>
    public void InitLevelCups(LevelConfigModel configModel)
    {
        // A new stack is made for each level so that undo cannot restore cups from an earlier
        // layout.
        recessionStack = new Stack<recession>();
        isSettlement = false;
        int topChildCount = topParent.childCount;
        int bottomChildCount = bottomParent.childCount;
        // The counts are read before the loops. Destroy only takes effect at the end of the frame,
        // so the old cups are still present here and are gone after the yield in CreateCup, before
        // the numbering.
        for (int i = 0; i < topChildCount; i++)
        {
            GameObject.Destroy(topParent.GetChild(i).gameObject);
        }
        for (int i = 0; i < bottomChildCount; i++)
        {
            Destroy(bottomParent.GetChild(i).gameObject);
        }
        levelAllCups = new List<Cup>();
        StartCoroutine(CreateCup(configModel.LevelConfig));
      
        levelid_text.text = string.Format("第{0}关", DataManager.Get.levelid);
        // The skip and add-cup animations stay off until CheckIsCanDao finds no way forward and
        // NoPlay turns them on.
        jump_but.enabled = false;
        addCup_but.enabled = false;
    }
    /// <summary>
    /// 生产关卡游戏物体的容器
    /// </summary>
    Stack<GameObject> useSerialGoStack = new Stack<GameObject>();
    /// <summary>
    /// 保存游戏物体的容器
    /// </summary>
    Stack<GameObject> candidateSerialGoStack = new Stack<GameObject>();
    /// <summary>
    /// 临时保存容器
    /// </summary>
    Stack<GameObject> tempSerialGoStack = new Stack<GameObject>();
    /// <summary>
    /// Adds one cup with four zero slots and clears selectedCup. It does not touch the undo stack
    /// or isSettlement.
    /// </summary>
    public void AddNullCup()
    {
        if (beingDaoCupNum > 0)
        {
            Tooltip.ShowTooltip("正在倒水，稍后在试");
            return;
        }
        if (topParent.childCount + bottomParent.childCount >= 14)
        {
            Tooltip.ShowTooltip("瓶子上限了");
            return;
        }
        List<CupModel> cups = new List<CupModel>();
        int[] ints = { 0, 0, 0, 0 };
        CupModel cupModel = new CupModel() { water = ints };
        cups.Add(cupModel);
        StartCoroutine(CreateCup(cups));
        selectedCup = null;
        jump_but.enabled = false;
        addCup_but.enabled = false;

    }
    /// <summary>
    /// 游戏创建试管
    /// </summary>
    /// <param name="cups"></param>
    /// <returns></returns>
    IEnumerator CreateCup(List<CupModel> cups)
    {
       
        //启用自动布局
        topParent.GetComponent<LayoutGroup>().enabled = true;
        topParent.GetComponent<ContentSizeFitter>().enabled = true;
        bottomParent.GetComponent<LayoutGroup>().enabled = true;
        bottomParent.GetComponent<ContentSizeFitter>().enabled = true;
        //开始生成试管
        for (int i = 0; i < cups.Count; i++)
        {
            // Each cup is instantiated from the Cup resource and recorded in levelAllCups before
            // layoutCup parents it to a row.
            Cup cup= GameObject.Instantiate(Resources.Load<GameObject>("Cup")).GetComponent<Cup>();
            levelAllCups.Add(cup);
            cup.SetInitialWater(cups[i]);
           
        }
        //试管布局
        layoutCup();
        // Waits one frame so the enabled layout components place the cups. The layout is then
        // frozen and FlagDefPoint positions are read for the number labels.
        yield return 0;
        //关闭自动布局
        //游戏核心容器禁用自动布局
        topParent.GetComponent<LayoutGroup>().enabled = false;
        topParent.GetComponent<ContentSizeFitter>().enabled = false;
        bottomParent.GetComponent<LayoutGroup>().enabled = false;
        bottomParent.GetComponent<ContentSizeFitter>().enabled = false;
        //清除目标物
        {
            // The labels placed by the previous pass move from tempSerialGoStack to
            // useSerialGoStack, so CreatSerialGo reuses them before any hidden spare in
            // candidateSerialGoStack.
            int tempSerialGoStackCount = tempSerialGoStack.Count;
            for (int i = 0; i < tempSerialGoStackCount; i++)
            {
                useSerialGoStack.Push(tempSerialGoStack.Pop());
            }
        }
        // Numbers start at 1 and run through the top row in child order, then through the bottom
        // row. For example, with 5 cups on top and 4 below, the top gets 1 to 5 and the bottom
        // gets 6 to 9.
        int ser = 1;
        for (int l = 0; l < topParent.childCount; l++)
        {
            CreatSerialGo(topParent.GetChild(l).GetComponent<Cup>().FlagDefPoint(), ser++);
        }
        for (int l = 0; l < bottomParent.childCount; l++)
        {
            CreatSerialGo(bottomParent.GetChild(l).GetComponent<Cup>().FlagDefPoint(), ser++);
        }
        //保存物体
        if (useSerialGoStack.Count > 0)
        {
            int useSerialGoStackCount = useSerialGoStack.Count;
            for (int m = 0; m < useSerialGoStackCount; m++)
            {
                var pop = useSerialGoStack.Pop();
                pop.SetActive(false);
                candidateSerialGoStack.Push(pop);
            }

        }
        // On level 1, a CupOne event is sent with the first cup's zhongPoint. This needs at least
        // one cup in levelAllCups.
        if (DataManager.Get.levelid == 1)
        {
            TypeEventSystem.SendEvent(new CupOne { cupPoint = levelAllCups[0].zhongPoint });
        }
    }
    /// <summary>
    /// 存储关卡中加载的试管
    /// </summary>
    public List<Cup> levelAllCups;
    /// <summary>
    /// 试管游戏物体布局
    /// </summary>
    void layoutCup()
    {
        // Six cups or fewer all go to the top row. Above six, the top row takes the larger half
        // and the bottom row takes the rest. For example, 9 cups gives 9/2 + 9%2 = 5 on top and 4
        // below.
        int count = levelAllCups.Count;
        bool  ishave_bottomParent= count > 6;
        bottomParent.gameObject.SetActive(ishave_bottomParent);
        int topParent_number = count / 2+count%2;
        for (int i = 0; i < levelAllCups.Count;i++)
        {
            if (count<=6)
            {
                levelAllCups[i].transform.SetParent(topParent, false);
                continue;
            }

            
           
            levelAllCups[i].transform.SetParent(topParent_number>0?topParent: bottomParent, false);
            if (topParent_number > 0)
            {
                topParent_number--;
            }
            
        }
        // The parent of both rows is scaled to 1.2 only when there is a single row.
        bottomParent.parent.localScale = count > 6 ? Vector2.one : new Vector2(1.2f, 1.2f);
    }
    /// <summary>
    /// 选择的试管
    /// </summary>
    Cup selectedCup;
    /// <summary>
    /// 创建小数字的inde物体
    /// </summary>
    /// <param name="point"></param>
    /// <param name="serial"></param>
    void CreatSerialGo(Vector3 point,int serial)
    {
        // A label comes from the previous pass's stack first, then from the hidden spares, and
        // only when both are empty is a new Serial instance made under serialParent.
        GameObject go;
        if (useSerialGoStack.Count <= 0 && candidateSerialGoStack.Count <= 0)
        {
            go= GameObject.Instantiate(Resources.Load<GameObject>("Item/Serial"));
            go.transform.SetParent(serialParent,false);
        }else if (useSerialGoStack.Count > 0)
        {
            go= useSerialGoStack.Pop();
        }
        else
        {
            go=candidateSerialGoStack.Pop();
        }
        go.transform.position = point;
        go.GetComponentInChildren<Text>().text =serial.ToString();
        go.SetActive(true);
        // Each placed label is kept in tempSerialGoStack so the next CreateCup can reclaim it.
        tempSerialGoStack.Push(go);
    }
    /// <summary>
    /// 查询是否已经通关
    /// </summary>
    public  void WhetherVictory(PourWaterEvent _event)
    {
        // Returns at the first cup whose IsAccomplish is false, so a win needs every cup finished.
        // isSettlement then stops a later PourWaterEvent from settling the same level again.
        foreach (var item in levelAllCups)
        {
            if (!item.IsAccomplish()) return;
        }
        Debug.Log("胜利");
        if (isSettlement) return;
       
     
        isSettlement = true;
        AudioManager.Get.PlaySound(AudioClipConfig.WinClip);
        StatisticsManager.Get.FinishLevel(DataManager.Get.levelid);
        StartCoroutine(DelayedOpenWinPanel());
    }
    /// <summary>
    /// Opens WinPanel 2 seconds after the win, running as a coroutine on this component.
    /// </summary>
    internal static IEnumerator DelayedOpenWinPanel()
    {
        yield return new WaitForSeconds(2);

        UIManager.Get.OpenUI<WinPanel>();
    }
    /// <summary>
    /// 跳级
    /// </summary>
   public void JumpLevel()
    {
        // Opens WinPanel straight away, with no win sound and no FinishLevel statistic. WinPanel
        // then leads through ConfirmAwardPanel to NextLevel.
        UIManager.Get.OpenUI<WinPanel>();
       
    }
   /// <summary>
   /// 下一关
   /// </summary>
    public void NextLevel()
    {
        // levelid is incremented first so that StartLevel, InitLevelCups and the level label all
        // use the new level.
        DataManager.Get.levelid++;
        StatisticsManager.Get.StartLevel(DataManager.Get.levelid);
        InitLevelCups(LevelConfigManager.GetLevel(DataManager.Get.levelid));
        UIManager.Get.OpenUI<StartBeforePanel>();
    }
    /// <summary>
    /// 查询游戏是否处于无法继续的状态
    /// </summary>
    /// <param name="_event"></param>
    void CheckIsCanDao(PourWaterEvent _event)
    {
        //key 各试管key   values 各顶部水量合集
        Dictionary<int, List<int>> keys = new Dictionary<int, List<int>>();
  
        //遍历所有存在的试管顶部水量
        for (int i = 0; i < levelAllCups.Count; i++)
        {
            // keys maps each TopId key to the topIndex values seen for it. Checking stops, leaving
            // the buttons off, as soon as a cup reports key 0.
            int key= levelAllCups[i].CurrModel.TopId( out int topIndex);
            if (!keys.TryGetValue(key,out List<int> values))
            {
                keys.Add(key, new List<int> { topIndex });
                if (key == 0) return;


            }
            else
            {
                // A repeated key lets checking continue only when every earlier topIndex and the
                // current one are all 1. For example, keys 3, 5, 3 with topIndex 1, 2, 1 continue,
                // while topIndex 2, 2, 1 stops at the second 3.
                if (keys.ContainsKey(0))
                {
                    return;
                }
                foreach (int item in values)
                {
                    if (item!=1||topIndex!=1)
                    {
                        return;
                    }
                }
                keys[key].Add(topIndex);
            }
            
           

        }
        // Reached only when every cup passed the checks above.
        NoPlay();
    }
    /// <summary>
    /// 游戏停滞调用函数
    /// </summary>
    void NoPlay()
    {
        // Only enables the two animations; InitLevelCups and AddNullCup turn them off again.
        jump_but.enabled = true;
        addCup_but.enabled = true;
       

    }
    /// <summary>
    /// 正在倒水的试管事件函数
    /// </summary>
    /// <param name="_event"></param>
    void CupDaoEventFun(CupDao _event)
    {
        Debug.Log("到了一次");

        // Goes up for each CupDao and down for each CupFinish. Undo and add-cup refuse while it is
        // above zero.
        beingDaoCupNum++;
    }
    /// <summary>
    /// 倒水完成的的试管事件函数
    /// </summary>
    /// <param name="_event"></param>
    void CupPourWaterEventFun(CupFinish _event)
    {
        Debug.Log("完成一次");
        beingDaoCupNum--;
    }
    /// <summary>
    /// 选择的试管
    /// </summary>
    /// <param name="cup"></param>
    public void Selected(Cup cup)
    {
       
        //如果无选择的试管
        if (selectedCup == null)
        {
            // With nothing selected, the tapped cup becomes selected only if PickUp succeeds.
            if (!cup.PickUp()) return;
            selectedCup = cup;
        }
        else if (selectedCup == cup)
        {
          
         
            // Tapping the selected cup again puts it down, and the selection clears only if
            // PickDown succeeds.
            if (!cup.PickDown()) return;
            selectedCup = null;
        }
        else
        {
            //当要互相的试管为倒水试管，直接return 结束
            if (cup.cupEnum == CupEnum.Dao)
            {
                // A cup in the Dao state cannot be a pour target, and the current selection is
                // kept.
                return;
            }
            // disposeCupModel decides whether selectedCup can pour into cup and gives the amount
            // to move and the start index. Its callback pushes the undo record for the two cups.
            bool canPour = cup.disposeCupModel(selectedCup, (one, two) =>
            {
                recessionStack.Push(new recession { one = one, oneModel = new CupModel(one.CurrModel.water), two = two, twoModel = new CupModel(two.CurrModel.water) });
            }, out int canMoveNum, out int startIndex);
            Debug.Log("可以交换嘛----" + (canPour ? "可以" : "不可以"));
            if (canPour)
            {
                Debug.Log("要倒的水的数量" + canMoveNum);
               
             
                // Dao runs the pour. When it finishes, the callback calls JiaTu and then Jeishou
                // on the receiving cup with the same amount.
                selectedCup.Dao(cup, canMoveNum, startIndex,()=>
                {
                    cup.JiaTu();
                    
                    cup.Jeishou(canMoveNum);
                });
                // The target is marked BeDao and its beiIndex is raised right away, before the
                // pour's callback runs. The CupDao event sent next raises beingDaoCupNum.
                cup.beiIndex += 1;
                cup.cupEnum = CupEnum.BeDao;
                selectedCup = null;
                //正在倒水的试管发送事件
                TypeEventSystem.SendEvent(new CupDao { cupPoint = cup.zhongPoint });
            }
            else
            {
                // When the pour is refused, the old selection is put down and the selection moves
                // to the tapped cup if it can be picked up.
                selectedCup.PickDown();
                if (cup.PickUp())
                {
                    selectedCup = cup;
                }
            }
        }
    }
}
