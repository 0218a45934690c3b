/*
 * Drives one puzzle piece: its sprites, its sorting order, an optional blink or spin effect, and a
 * cycle of emoji children. init sets the sprites. For a center piece it shows the picture and
 * schedules the first emoji. For other pieces, an element list containing 1 starts a
 * self-rescheduling show/hide loop, and a list containing 3 makes Update spin the piece. Emojis
 * run as a chain of Invoke calls between creatCurrentEmoji and creatEmoji, and idel_default now
 * and then breaks the idle face.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 挡板脚本
/// </summary>
public class ItemScript : MonoBehaviour {
    /// <summary>
    /// 鱼块类型
    /// </summary>
    public E_itemType e_ItemType = E_itemType.e_right;
    [HideInInspector]
    public int m_id;//挡板ID
    public gameControllerMove m_pansentGameCtrl;
    public int m_spriteId;//鱼块图片Id
    public E_itemState e_ItemState;//鱼块状态
    public SpriteRenderer m_slfeSpriteRenderer;//鱼块图片自身
    SpriteRenderer m_childSpriteRenderer;//鱼块身上的图片
    public Vector3 m_defaultPst;//item初始化位置

    Animator m_animator;
    //表情的prefab
    public List<GameObject> m_emojiPrefabList = new List<GameObject>();
    //创建的表情
    public GameObject m_currentEmojiObj;
    /// <summary>
    /// 星星
    /// </summary>
    public GameObject m_statTxObj;

    float m_intervalTimer;
    float m_rotateSpeed;
    PlayCtrl m_playCtrl;
    int m_showCount = 0;
    bool isShow = false;
    List<int> m_element_TypeList = new List<int>();
    private int m_index;

    //私有方法
    private void OnEnable()
    {
        // Center pieces hide the star object each time they are enabled. setStarTxActive turns it
        // back on.
        if (e_ItemType == E_itemType.e_center)
        {
            m_statTxObj.SetActive(false);
        }
    }

    public void setAllChildOrderToUnder()
    {
        // Both sorting methods keep the child one order above the body. The child renderer is
        // looked up only in init, and only for center pieces.
        m_slfeSpriteRenderer.sortingOrder = 4;
        m_childSpriteRenderer.sortingOrder = 5;
    }

    public void setAllChildOrderToDown()
    {
        m_slfeSpriteRenderer.sortingOrder = 1;
        m_childSpriteRenderer.sortingOrder = 2;
    }

    private void Start()
    {
        // Captured once in Start. From its second showing on, init moves a center piece back to
        // this position.
        m_defaultPst = transform.localPosition;
        m_emojiPrefabList = UI_Common.Instence.m_emojiPrefabList;
        m_animator = GetComponent<Animator>();
    }
    /// <summary>
    /// 表情添加旋转效果
    /// </summary>
    private void Update()
    {
        if (e_ItemType != E_itemType.e_center)
        {
            // Element type 3 spins the piece about world z at m_rotateSpeed degrees per second.
            if (m_element_TypeList.Contains(3))
            {
                transform.Rotate(Vector3.forward, m_rotateSpeed * Time.deltaTime, Space.World);
            }
        }
    }
    /// <summary>
    /// 鱼块初始化
    /// </summary>
    /// <param name="selfSprite">底图</param>
    /// <param name="childSprite">图片</param>
    /// <param name="spriteId">ID</param>
    /// <param name="isCenter">中间部分的鱼块出现的时候都要进行加载</param>
    public void init(Sprite selfSprite, Sprite childSprite, int spriteId, bool isCenter,List<int> element_TypeList,PlayCtrl playCtrl=null)
    {
        // A piece already marked full ignores init and keeps its sprites.
        if (e_ItemState == E_itemState.e_full)
        {
            return;
        }

        if (m_slfeSpriteRenderer == null)
        {
            m_slfeSpriteRenderer = GetComponent<SpriteRenderer>();
        }

        m_slfeSpriteRenderer.sprite = selfSprite;
        m_spriteId = spriteId;
        e_ItemState = E_itemState.e_unFinish;
        if (isCenter == true)
        {
            if (m_childSpriteRenderer == null)
            {
                m_childSpriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
            }
            m_childSpriteRenderer.sprite = childSprite;
            if (m_showCount > 0)
            {
                transform.localPosition = m_defaultPst;
            }
            m_showCount++;
            creatCurrentEmoji(0, 0.2f);
            playAnimator("picture_show");
        }
        m_element_TypeList = element_TypeList;
        m_playCtrl = playCtrl;
        if (e_ItemType != E_itemType.e_center)
        {
            if (m_element_TypeList.Contains(1))//随机显示隐藏
            {
                isShow = true;
                // Example: data 3 and 1 keep the piece visible for 3 seconds, then hidden for 1,
                // and so on. The second value is also stored as the spin speed.
                m_intervalTimer = playCtrl.m_element_dataList[0];
                m_rotateSpeed = playCtrl.m_element_dataList[1];
                cancelActive();
                Invoke("setSelfActive", m_intervalTimer);
            }
        }
    }

    //随机显示隐藏
    void setSelfActive()
    {
        // isShow is the state being entered. Showing waits data[0] seconds before the next toggle,
        // and hiding waits data[1].
        isShow = !isShow;//反向
        if (isShow == true)
        {
            m_intervalTimer = m_playCtrl.m_element_dataList[0];
        }
        else {
            m_intervalTimer = m_playCtrl.m_element_dataList[1];
        }
        gameObject.SetActive(isShow);//gameObject是指这个脚本挂载的物体本身，也就是挡板自己
        Invoke("setSelfActive", m_intervalTimer);
    }
    /// <summary>
    /// 取消随机效果
    /// </summary>
    public void cancelActive()
    {
        CancelInvoke("setSelfActive");
    }
    /// <summary>
    /// 鱼块保持显示
    /// </summary>
    public void itemTrue()
    {
        CancelInvoke("setSelfActive");
        // Stops the blink loop and shows the piece with zero rotation. Update keeps spinning it
        // while the element list still contains 3.
        gameObject.SetActive(true);
        //星星鱼块旋转角度属性设置为0
        gameObject.transform.eulerAngles = Vector3.zero;
    }
   /// <summary>
   /// 动画播放
   /// </summary>
   /// <param name="stateName"></param>
    public void playAnimator(string stateName)
    {
        if (m_animator == null)
        {
            m_animator = GetComponent<Animator>();
        }

        m_animator.Play(stateName);
    }
    /// <summary>
    /// 给下一轮的鱼块显示表情
    /// </summary>
    public void setStarTxActive()
    {
        m_statTxObj.SetActive(true);
    }
    /// <summary>
    /// 创建当前表情
    /// </summary>
    public void creatCurrentEmoji(int index,float timer = 0)
    {
        m_index = index;
        // Index 5 means a random pick among 5, 6 and 7, because Random.Range with ints excludes
        // its upper bound.
        if (m_index == 5)
        {
            m_index = Random.Range(5, 8);
        }
        // Cancelling first keeps only one pending emoji change at a time.
        CancelInvoke("creatEmoji");
        Invoke("creatEmoji", timer);
    }

    void creatEmoji()
    {
        if (m_emojiPrefabList == null)    
        {
            m_emojiPrefabList = UI_Common.Instence.m_emojiPrefabList;
        }
        if (m_currentEmojiObj != null)
        {
            // Each piece holds one emoji child, so the old one is destroyed before the next is
            // made.
            Destroy(m_currentEmojiObj);
        }
        m_currentEmojiObj = Instantiate(UI_Common.Instence.m_emojiPrefabList[m_index]);
        m_currentEmojiObj.SetActive(true);
        m_currentEmojiObj.transform.SetParent(gameObject.transform);
        m_currentEmojiObj.transform.localScale = new Vector3(
            UI_Common.Instence.m_currentGameTyprEmojiScale,
            UI_Common.Instence.m_currentGameTyprEmojiScale,
            UI_Common.Instence.m_currentGameTyprEmojiScale);
        // The emoji's offset is chosen by the piece's sprite id, so m_spriteId has to be a valid
        // index into the shared position list.
        m_currentEmojiObj.transform.localPosition = UI_Common.Instence.m_emojiPstList[m_spriteId];
        // The chain works like this. Index 0 idles and is checked every 8.3 s. Index 1 or 2
        // returns to 0 after 8.3 s. Indexes 5 to 7 switch to 1 after 2 s. Indexes 3 and 4 stay
        // until replaced.
        if (m_index < 1)
        {
            CancelInvoke("idel_default");
            InvokeRepeating("idel_default", 8.3f, 8.3f);
        }
        else if (m_index <= 2)
        {
            CancelInvoke("idel_default");
            creatCurrentEmoji(0, 8.3f);
        }
        else if (m_index >= 5)
        {
            CancelInvoke("idel_default");
            creatCurrentEmoji(1, 2);
        }
        else
        {
            CancelInvoke("idel_default");
        }
    }

    void idel_default()
    {
        // Half the time, an idle tick switches to emoji 1 or 2 and stops repeating. creatEmoji
        // later brings it back to 0, which restarts the ticks.
        int random = Random.Range(0, 2);
        if (random == 0)
        {
            int index = Random.Range(1, 3);
            creatCurrentEmoji(index, 0);
            CancelInvoke("idel_default");
        }
    }
}
