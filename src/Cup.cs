/*
 * Drives one on-screen cup: it shows a CupModel in four Image slots, lifts and lowers when
 * selected, and plays the tilting pour. disposeCupModel, run on the receiving cup, moves color ids
 * from the selected cup's model into its own. JiaTu queues the slots whose data is now filled but
 * still hidden. Dao tilts the pouring cup and invokes a supplied callback partway through, and
 * Jeishou grows the queued slots one at a time. cupEnum blocks a pick-up while these tweens run.
 * FlagDefPoint must run first, since all movement returns to the positions it records.
 */
using DG.Tweening;
using LazyFramework;
using Lean.Pool;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Cup : MonoBehaviour
{
    CupModel currModel;
    public CupEnum cupEnum;
    /// <summary>
    /// The getter returns a copy of the struct, but the copy shares the water array, so AddId and
    /// RemoveId called through it change this cup's data.
    /// </summary>
    public CupModel CurrModel { get => currModel; set => currModel = value; }
    AudioSource waterSource;

    Transform zhuanParent;
    /// <summary>
    /// 满的时候的位置
    /// </summary>
    Transform MaxEffePoint;
    public int beiIndex { get; set; }
    RectTransform[] waters;
    protected virtual int waterMaxNum
    {
        get { return 4; }
    }
    /// <summary>
    /// Waters[i] is child waterN with N = waterMaxNum - i, so index 0, the model's top slot, is
    /// water4; the array is built once and cached.
    /// </summary>
    protected virtual RectTransform[] Waters
    {
        get
        {
            if (waters == null)
            {
                waters = new RectTransform[waterMaxNum];
                for (int i = 0; i < waters.Length; i++)
                {
                    waters[i] = transform.Find(string.Format("RotDot/waterParent/water{0}", waterMaxNum - i)).GetComponent<RectTransform>();
                }
            }
            return waters;
        }
    }

    GameObject liu;

    Vector3 defPoint;
    Vector3 defLocaPoint;

    /// <summary>
    /// InverseTransformVector leaves out the grandparent's position and applies only its rotation
    /// and scale; Dao uses only the sign of x to pick a side.
    /// </summary>
    public Vector3 Panentpoint()
    {
        return transform.parent.parent.InverseTransformVector(daoEndPoint);
    }

    [HideInInspector]
    public Vector3 daoEndPoint;
    [HideInInspector]
    public Vector3 zhongPoint;
    [HideInInspector]
    public Vector3 LdaoEndPoint;
    Animator animator;
    Animation animation;
    const float kDuration = 1.5f;
    float m_CurTime;
    float index;
    void Start()
    {
        zhuanParent = transform.Find("RotDot");
        liu = transform.Find("liu").gameObject;
        liu.SetActive(false);
        MaxEffePoint = transform.Find("MaxEffePoint");
        waterSource = GetComponent<AudioSource>();
        transform.GetComponent<Button>().onClick.AddListener(() =>
        {
            PlayCtr.Ins.Selected(this);
        });
        recordAnimator();
    }

    /// <summary>
    /// Holds slots that have new data but are not yet animated in: JiaTu fills it, riseTween drains
    /// it, and IsAccomplish waits until it is empty.
    /// </summary>
    private Queue<RectTransform> stay = new Queue<RectTransform>();

    private float danTime = .3f;


    /// <summary>
    /// Records the rest pose and the pour points that PickUp, PickDown and Dao move from and back
    /// to.
    /// </summary>
    public Vector3 FlagDefPoint()
    {
        defPoint = transform.position;
        defLocaPoint = transform.localPosition;
        daoEndPoint = transform.Find("liu/daoEndPoint").position;
        zhongPoint = transform.Find("zhongPoint").position;
        return transform.Find("SerialPoint").position;
    }

    void WaterChange(float angles)
    {
        if (angles < 1 || angles > 90)
        {
            return;
        }
        Debug.Log("开始计算水位");

        float angleShuiDot = 76f;
        float angleShuiMax = 90f;
        float initShui = 65f;
        float targetShui = 0f;

        for (int i = 0; i < waters.Length; i++)
        {
            if (i == 0)
            {
                angleShuiDot = 82f;
                initShui = 35f;
                angleShuiMax = 90f;
            }
            if (angles < angleShuiDot)
            {
                waters[i].sizeDelta = new Vector2(680, initShui);
            }
            else
            {
                // Height shrinks linearly from the threshold angle to 90: for slot 0 (threshold
                // 82, height 35), an angle of 86 gives 35 * 4 / 8 = 17.5.
                targetShui = initShui * ((angleShuiMax - angles) / (angleShuiMax - angleShuiDot));
                waters[i].sizeDelta = new Vector2(680, targetShui);
            }
        }
    }

    public void SetInitialWater(CupModel model)
    {
        CupModel cup = new CupModel();
        // A fresh array keeps later AddId and RemoveId on this cup away from the caller's model;
        // CopyTo throws if the model has more than waterMaxNum slots.
        cup.water = new int[waterMaxNum];
        model.water.CopyTo(cup.water, 0);
        CurrModel = cup;

        for (int i = 0; i < Waters.Length; i++)
        {
            // Empty slots are hidden. The tint is ColorTool.ColorConfig indexed by the id and
            // parsed as an HTML color; if parsing fails, the old tint stays.
            Waters[i].gameObject.SetActive(CurrModel.water[i] != 0);
            if (ColorUtility.TryParseHtmlString(ColorTool.ColorConfig[CurrModel.water[i]], out Color color))
            {
                Waters[i].GetComponent<Image>().color = color;
            }
        }
    }

    /// <summary>
    /// 完成关卡判断
    /// </summary>
    public bool IsAccomplish()
    {
        if (stay.Count > 0)
        {
            return false;
        }
        if (CurrModel.water.Length < waterMaxNum)
        {
            return false;
        }
        // Every slot must equal the bottom slot, so an all-empty cup also passes.
        for (int i = 0; i < CurrModel.water.Length - 1; i++)
        {
            if (CurrModel.water[i] != CurrModel.water[CurrModel.water.Length - 1])
            {
                return false;
            }
        }
        return true;
    }


    public void Jeishou(float time)
    {
        liu.SetActive(true);
        cupEnum = CupEnum.BeDao;
        riseTween(danTime);
    }

    void riseTween(float danTime)
    {
        if (stay.Count > 0)
        {
            RectTransform water = stay.Peek();
            water.gameObject.SetActive(true);
            water.sizeDelta = new Vector2(water.sizeDelta.x, 0);
            // A slot is dequeued only when its tween ends, so IsAccomplish stays false while a
            // slot is still rising. Index 0 grows to 65, the others to 60.
            water.DOSizeDelta(new Vector2(water.sizeDelta.x, GetIndex(water) == 0 ? 65 : 60), danTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                if (stay.Count > 0) { stay.Dequeue(); }
                riseTween(danTime);
            });
        }
        else
        {
            TypeEventSystem.SendEvent<PourWaterEvent>();
            // Lowered once each time the queue runs dry; the closing steps run only when it
            // reaches 0 or below.
            beiIndex--;
            if (beiIndex <= 0)
            {
                liu.SetActive(false);
                cupEnum = CupEnum.Idle;
                if (PlayerPrefs.GetInt("AudioManagerOn_Off", 1) == 1)
                {
                    waterSource.Stop();
                }
                if (IsAccomplish())
                {
                    UnityDoDesSingle<AudioManager>.Get.PlaySound(AudioClipConfig.CupMaxClip, 0f);
                    // The pooled effect is parented to MaxEffePoint and returned to the pool after
                    // 2 seconds.
                    GameObject load = LeanPool.Spawn(Resources.Load<GameObject>("MaxEffe"), MaxEffePoint, false);
                    load.transform.localPosition = Vector3.zero;
                    load.transform.localRotation = Quaternion.Euler(0, 0, -90f);
                    LeanPool.Despawn(load, 2);
                    if (PlayerPrefs.GetInt("SharkOn_Off", 1) == 1)
                    {
                        Tool.Shark();
                    }
                }
            }
        }
    }

    public void JiaTu()
    {
        if (PlayerPrefs.GetInt("AudioManagerOn_Off", 1) == 1)
        {
            waterSource.Play();
        }
        // Walks from the bottom slot up, so slots rise bottom to top. A slot counts as new when
        // its data is non-zero but its object is hidden, so this must run after the model has been
        // updated.
        for (int i = Waters.Length - 1; i >= 0; i--)
        {
            if (!Waters[i].gameObject.activeSelf && CurrModel.water[i] != 0)
            {
                if (ColorUtility.TryParseHtmlString(ColorTool.ColorConfig[CurrModel.water[i]], out Color color))
                {
                    Waters[i].GetComponent<Image>().color = color;
                    // The stream ends up with the color of the last slot tinted, which is the
                    // highest new one.
                    liu.GetComponent<Image>().color = color;
                }
                if (!stay.Contains(Waters[i]))
                {
                    stay.Enqueue(Waters[i]);
                }
            }
        }
    }

    public void Dao(Cup cup, int _canmoveNum, int _startIndex, Action triggerJeishou)
    {
        cupEnum = CupEnum.Dao;
        // A target to the left (negative x) puts the pivot on the left edge and shifts the cup 110
        // units left; otherwise the pivot is on the right.
        GetComponent<RectTransform>().pivot = new Vector2(cup.Panentpoint().x < 0 ? 0 : 1, 1);
        if (cup.Panentpoint().x < 0)
        {
            Debug.Log("jainci ssasasfs");
            transform.localPosition = new Vector2(transform.localPosition.x - 110, transform.localPosition.y);
        }
        string playAniName = cup.Panentpoint().x > 0 ? "右90帧" : "左90帧";

        transform.DOMove(cup.daoEndPoint, 0.30f).SetEase(Ease.Linear).OnPlay(() =>
        {
        });


        // Angles are ColorTool.WaterIndexAngle times 10, for the last slot poured and for the slot
        // just above the first: startIndex 2 with 2 to move uses indexes 3 and 1.
        float targetAngle = ColorTool.WaterIndexAngle(_startIndex + _canmoveNum - 1) * 10;
        float startAngle = ColorTool.WaterIndexAngle(_startIndex - 1) * 10;

        Debug.Log("目标的角度" + targetAngle.ToString());
        Debug.Log("要移动的数量" + _canmoveNum.ToString());
        Debug.Log("要移动的数量Index" + (_startIndex + _canmoveNum - 1).ToString());
        // Tweens a number from 0 to targetAngle over RotTime of the last slot and poses the
        // animator at normalized time n / 901 on each step.
        Toolkit.NumWalkCeil(0, targetAngle, RotTime(_startIndex + _canmoveNum - 1), null, (n) =>
        {
            animator.enabled = true;
            // Fires once, at startAngle minus tiqianAgule(startIndex); clearing the captured
            // parameter keeps later steps from firing it again.
            if (n >= (startAngle - tiqianAgule(_startIndex)))
            {
                triggerJeishou?.Invoke();
                triggerJeishou = null;
            }
            animator.Play(playAniName, 0, n / 901f);
        }).OnComplete(() =>
        {
            // Redraws from the already reduced model, which hides the slots that were poured out.
            SetInitialWater(CurrModel);
            transform.GetComponent<RectTransform>().pivot = new Vector2(1, 1);

            transform.DOMove(defPoint, 0.32f).SetEase(Ease.Linear).OnComplete(() =>
            {
                animator.enabled = false;
            });

            // The swing back runs alongside the 0.32 s move home. CupFinish is sent only after the
            // angle is back at 0 and the cup is Idle.
            Toolkit.NumWalkCeil(targetAngle, 0, 0.30f, null, (n) =>
            {
                animator.enabled = true;
                animator.Play(playAniName, 0, n / 901f);
            }).OnComplete(() =>
            {
                animator.Play(playAniName, 0, 0);
                cupEnum = CupEnum.Idle;
                TypeEventSystem.SendEvent<CupFinish>();
            });
        });
    }

    void recordAnimator()
    {
        animator = transform.GetComponent<Animator>();
        // With speed 0 the clip never advances on its own; it is only posed through Play with a
        // normalized time.
        animator.enabled = false;
        animator.speed = 0;
    }

    public virtual bool PickUp()
    {
        // Refuses while a tween or pour is running and for an empty cup; the Up state is let
        // through.
        if (cupEnum == CupEnum.Tween || cupEnum == CupEnum.BeDao || cupEnum == CupEnum.Dao)
        {
            return false;
        }
        if (CurrModel.IsNull())
        {
            return false;
        }
        cupEnum = CupEnum.Tween;
        // The lift target is absolute (rest y plus 50), so repeated calls do not stack.
        transform.DOLocalMoveY(defLocaPoint.y + 50, 0.2f).OnComplete(() =>
        {
            cupEnum = CupEnum.Up;
        });
        TypeEventSystem.SendEvent(new CupPickUp() { cupPoint = zhongPoint });
        return true;
    }

    public virtual bool PickDown()
    {
        // There is no state check: it always starts the drop and returns true.
        cupEnum = CupEnum.Tween;
        transform.DOLocalMoveY(defLocaPoint.y, 0.2f).OnComplete(() =>
          {
              cupEnum = CupEnum.Idle;
          });
        TypeEventSystem.SendEvent(new CupDown() { cupPoint = zhongPoint });
        return true;
    }

    public float JeishouSpeed(float num)
    {
        // 1 and 3 give 0.6, 2 and 4 give 0.3. Other values are divided by the queue length, and
        // with an empty queue the float division yields infinity or NaN instead of throwing.
        switch (num)
        {
            case 1:
                return .6f;
            case 2:
                return .3f;
            case 3:
                return .6f;
            case 4:
                return .3f;
            default:
                return num / stay.Count;
        }
    }

    /// <summary>
    /// 处理数据
    /// </summary>
    /// <param name="select"></param>
    /// <returns></returns>
    public virtual bool disposeCupModel(Cup select, Action<Cup, Cup> lateModel, out int canMoveNum, out int startIndex)
    {
        // this is the receiving cup and select is the pouring one.
        canMoveNum = 0;
        startIndex = 0;
        //对比数据
        //找对比对象的最顶部的id
        var topId = CurrModel.TopId(out int topIndex);
        //找选中的最顶部ID
        var id = select.CurrModel.TopId(out int index);
        Debug.Log($"目标最顶端的id{topId}---选中的最顶端的Id{id}");
        Debug.Log($"目标最顶端的Index{topIndex}---选中的最顶端的Index{index}");
        // topIndex 1 means slot 0 is filled, so the receiver is full. An empty receiver has
        // topIndex equal to its length and topId 0, and passes.
        if (topIndex == 1)
        {
            return false;
        }
        if (id == 0)
        {
            return false;
        }
        if(topId != id && topId!=0)
        {
            return false;
        }
        // Example: source {0,1,1,2}, receiver {0,0,0,1}: id 1, startIndex 2, selectCount 2. AddId
        // fills receiver slots 2 and 1 and returns 2, and RemoveId then leaves the source as
        // {0,0,0,2}.
        startIndex = index;
        //选中的同色水的数量
        var selectCount = select.CurrModel.GetIdNum(id);
        Debug.Log($"选中的有{selectCount}个同色");
        // Invoked before either model changes, so the callback sees both cups as they were.
        lateModel?.Invoke(select, this);
        //目标倒进去的数量
        canMoveNum = CurrModel.AddId(id, selectCount);
        //选中的水要减去倒进去的数量
        select.CurrModel.RemoveId(id, selectCount < canMoveNum ? selectCount : canMoveNum);
        return true;
    }


    float tiqianAgule(int Index)
    {
        // Past 4 the value is Index * 50, e.g. 5 gives 250; 0 gives 0.
        switch (Index)
        {
            case 1:
                return 0;
            case 2:
                return 110;
            case 3:
                return 50;
            case 4:
                return 50;
            default:
                return Index * (Index <= 2 ? 110 : 50);
        }
    }

    float RotTime(int Index)
    {
        // Past 4 the time is Index * 0.6 s, e.g. 5 gives 3 s; 0 gives 0 s.
        switch (Index)
        {
            case 1:
                return 1f;
            case 2:
                return 1.2f;
            case 3:
                return kDuration;
            case 4:
                return 1.9f;
            default:
                return Index * .6f;
        }
    }

    /// <summary>
    /// Returns -1 for a transform that is not among Waters.
    /// </summary>
    int GetIndex(RectTransform w)
    {
        for (int i = 0; i < Waters.Length; i++)
        {
            if (Waters[i] == w)
            {
                return i;
            }
        }
        return -1;
    }

}
