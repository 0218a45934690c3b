/*
 * Runs the drag-to-match play of one level: two columns of items scroll vertically in opposite
 * directions, and the player drags a coloured picture (a layer-10 collider) onto a shown outline
 * with the same sprite id. A match snaps the picture into place and slows scrolling for two
 * seconds. 1.5 seconds later, dragToTrue hands the outline back, then either ends the level
 * through UI_ControllerGame.OverGame with the miss count or spawns one new picture and outline.
 * loadCurrentLvelData must run first: it loads sprites and level ids and calls resetData, which
 * rebuilds the free-slot lists that spawning, matching and hinting all read and change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using UnityEngine.SceneManagement;

public class playCtrlMove : MonoBehaviour {

    /// <summary>
    /// Full pool of outline items; setCurrentLevelItemCount queues its first and last itemCount
    /// entries.
    /// </summary>
    public List<ItemScript> m_skelechItemList = new List<ItemScript>();
    /// <summary>
    /// Outline items waiting to be shown. CreatSkelechAndColor_Start takes them from the front and
    /// then clears the list, and destoryItem appends finished ones for reuse.
    /// </summary>
    public List<ItemScript> m_currentLvelSkelechItemList = new List<ItemScript>();
    /// <summary>
    /// Picture items addressed by slot index; resetData frees slots 0 to 2.
    /// </summary>
    public List<ItemScript> m_colorItemList = new List<ItemScript>();

    /// <summary>
    /// These three sprite lists are indexed by resource id, the configured id minus 1, and are
    /// replaced by UI_Common's lists when a level loads.
    /// </summary>
    public List<Sprite> m_colorSpriteLists = new List<Sprite>();
    public List<Sprite> m_skelechSpriteLists = new List<Sprite>();
    public List<Sprite> m_showderSpriteLists = new List<Sprite>();

    //当前关卡的所有图片Id
    public List<int> m_currentLevelPictureIdList = new List<int>();
    //当前关卡的所有线稿Id
    public List<int> m_currentLevelSketchIdList = new List<int>();

    public List<int> m_alreadyCreatPictureIdList = new List<int>();
    //空的图片列表下标
    public List<int> m_scenePictureItemNullIdList = new List<int>();
    /// <summary>
    /// Resource ids of outlines on screen, duplicates included; caculateSketchId reads it to allow
    /// any id at most twice.
    /// </summary>
    public List<int> m_sceneHaveSketchIdList = new List<int>();
    /// <summary>
    /// Free outline position indices, refilled by resetData with 0 up to one less than the level's
    /// outline maximum.
    /// </summary>
    public List<int> m_sceneSketchItemIdList = new List<int>();
    /// <summary>
    /// Outlines currently shown; a dragged picture can only snap onto one of these.
    /// </summary>
    public List<ItemScript> m_targetItemList = new List<ItemScript>();

    public Transform m_leftItemPansent;
    public Transform m_rightItemPansent;
    public ItemScript m_currentDrag;

    public int m_moveDir = 1;//1向上，-1向下
    public int m_moveType = 1;//1正向，-1反向
    /// <summary>
    /// Read by Update: 1 moves the left column down and the right column up, and any other value
    /// reverses both.
    /// </summary>
    public int m_currentMoveDir = 1;//1正向，-1反向

    /// <summary>
    /// A matched picture and its outline, held from the match until dragToTrue runs.
    /// </summary>
    private ItemScript m_currentDragFinish;
    private ItemScript m_currentDragTarget;
    public int m_currentFinishNum = 0;
    /// <summary>
    /// Matches needed to finish; dragToTrue ends the level once m_currentFinishNum reaches it.
    /// </summary>
    public int m_currentLevelNeedFinishNum = 0;
    //关卡显示的线稿，最大数量
    public int m_currentLevelSkecthMaxNum = 0;

    private float m_moveSpeed;
    private float m_currentMoveSpeed = 0;
    /// <summary>
    /// Set by a match or a hint; while true, Update moves the columns at m_slowSpeed instead of the
    /// level speed.
    /// </summary>
    private bool m_isSlowMoveSpeed;
    private float m_slowSpeed = 0.15f;

    public ItemScript m_lastItemScript;
    public ItemScript m_currentItemScript;

    private bool m_isClickSkecth = false;

    public Button m_nextLevelBtn;
    public GameObject m_nextBtnObj;
    public Camera m_cam;
    public Vector3 m_mousePos;
    private float specDis = 4f;

    private float m_speedRate = 1;

    /// <summary>
    /// Releases that left a picture unmatched; sent to OverGame at the end of the level.
    /// </summary>
    int wrongNum = 0;
    private void Awake()
    {

    }

    #region start
    void Start()
    {

    }

    #endregion

    private void Update()
    {
        if (!m_isSlowMoveSpeed)
        {
            m_currentMoveSpeed = m_moveSpeed;
        }
        else
        {
            m_currentMoveSpeed = m_slowSpeed;
        }
        // Both columns move the same distance per frame in opposite directions, speed times frame
        // time: at speed 1 and 60 fps that is about 0.017 units each.
        if (m_currentMoveDir == 1)
        {
            m_leftItemPansent.localPosition -= Vector3.up * Time.deltaTime * m_currentMoveSpeed;
            m_rightItemPansent.localPosition += Vector3.up * Time.deltaTime * m_currentMoveSpeed;
        }
        else
        {
            m_leftItemPansent.localPosition += Vector3.up * Time.deltaTime * m_currentMoveSpeed;
            m_rightItemPansent.localPosition -= Vector3.up * Time.deltaTime * m_currentMoveSpeed;
        }

        // No picture is picked up while a match waits for dragToTrue, which reads the stored pair.
        if (Input.GetMouseButtonDown(0) && m_currentDragFinish == null)
        {
            // A zero-direction ray acts as a point test at the pointer, and the mask 1 << 10
            // limits hits to layer 10.
            RaycastHit2D hit = Physics2D.Raycast(m_cam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 1000.0f, 1 << 10);
            if (hit.collider != null)
            {
                if (VoiceContorller.Instence != null)
                {
                    VoiceContorller.Instence.PlayClip_8();
                }

                m_currentDrag = hit.collider.gameObject.GetComponent<ItemScript>();
                if (m_currentDrag != null)
                {
                    m_currentDrag.playAnimator("picture_xuanzhong");
                    m_currentDrag.creatCurrentEmoji(3, 0);
                }
                // The world position is stored so later frames move the picture by the pointer's
                // change rather than jumping to it.
                m_mousePos = m_cam.ScreenToWorldPoint(Input.mousePosition);

            }

        }

        if (Input.GetMouseButton(0))
        {
            if (m_currentDrag != null)
            {
                Vector3 addmoveV3 = m_cam.ScreenToWorldPoint(Input.mousePosition) - m_mousePos;
                m_currentDrag.transform.position += addmoveV3;
                // The picture is clamped after moving, and m_mousePos is then refreshed from the
                // pointer, not from the clamped picture.
                CastBoundray(addmoveV3);
                m_mousePos = m_cam.ScreenToWorldPoint(Input.mousePosition);

            }

            if (m_currentDrag == null)
            {
                return;
            }

            for (int i = 0; i < m_targetItemList.Count; i++)
            {
                // A match needs the same sprite id and at most 0.2 world units between centres.
                if (m_currentDrag.m_spriteId == m_targetItemList[i].m_spriteId && Vector3.Distance(m_currentDrag.transform.position, m_targetItemList[i].transform.position) <= 0.2f)
                {

                    m_currentDrag.transform.position = new Vector3(m_targetItemList[i].transform.position.x, m_targetItemList[i].transform.position.y, 0);
                    Debug.Log("拼上了");
                    m_currentDrag.setStarTxActive();
                    m_targetItemList[i].e_ItemState = E_itemState.e_finish;
                    m_targetItemList[i].gameObject.SetActive(false);
                    // The picture's m_id minus 1 is returned as a free picture slot right away,
                    // ahead of dragToTrue's respawn.
                    m_scenePictureItemNullIdList.Add(m_currentDrag.m_id - 1);
                    m_currentDragTarget = m_targetItemList[i];
                    m_currentFinishNum++;
                    m_currentDrag.e_ItemState = E_itemState.e_finish;
                    setItemStop();
                    // These are kept in fields because m_currentDrag is cleared below and
                    // dragToTrue runs 1.5 s later by name; until then no new picture is picked up.
                    // Renaming dragToTrue breaks the Invoke without a compile error.
                    m_currentDragFinish = m_currentDrag;
                    m_currentDrag.creatCurrentEmoji(4, 0);
                    Invoke("dragToTrue", 1.5f);
                    // Remainder 0 or 1 plays clip 7 and remainder 2 plays clip 6, so the 2nd, 5th
                    // and 8th matches get clip 6.
                    if (m_currentFinishNum % 3 == 0)
                    {
                        if (VoiceContorller.Instence != null)
                        {
                            VoiceContorller.Instence.PlayClip_7();
                        }

                    }
                    else if (m_currentFinishNum % 3 == 1)
                    {
                        if (VoiceContorller.Instence != null)
                        {
                            VoiceContorller.Instence.PlayClip_7();
                        }
                    }
                    else
                    {
                        if (VoiceContorller.Instence != null)
                        {
                            VoiceContorller.Instence.PlayClip_6();
                        }
                    }
                    
                    // Dropping the drag and leaving Update stops the loop and skips this frame's
                    // release handling.
                    m_currentDrag = null;
                    if (m_currentDrag == null)
                    {
                        return;
                    }

                }
                else
                {

                }

            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if(m_currentDrag == null)
            {
                return;

            }
            // Only an unmatched picture is sent back to its m_defaultPst and counted as a miss.
            if (m_currentDrag != null && m_currentDrag.e_ItemState == E_itemState.e_unFinish)
            {
                m_currentDrag.transform.localPosition = m_currentDrag.m_defaultPst;
                wrongNum++;
                if (VoiceContorller.Instence != null)
                {
                    VoiceContorller.Instence.PlayClip_12();
                }
                m_currentDrag.creatCurrentEmoji(5, 0);

            }

            m_currentDrag = null;
        }
    }
    /// <summary>
    /// Runs 1.5 seconds after a match. It returns the matched outline through destoryItem, hides
    /// the picture and clears the pending pair so a new pick is allowed. It then ends the level
    /// when enough matches are made, or spawns one picture and one outline.
    /// </summary>
    void dragToTrue()
    {
        destoryItem(m_currentDragFinish.m_spriteId, m_currentDragTarget);
        m_currentDragFinish.gameObject.SetActive(false);
        m_currentDragFinish = null;
        if (m_currentFinishNum >= m_currentLevelNeedFinishNum)
        {

            Debug.Log("完成了一关");
            UI_ControllerGame.Instence.OverGame(wrongNum);
        }
        else
        {
            CreatSkelechAndColor_Start(1, 1);
        }
    }

    /// <summary>
    /// Clamps the dragged picture so its sprite bounds stay inside the rectangle marked by
    /// UI_ControllerGame's left, right, top and bottom transforms. The left side is tested only
    /// when the right one holds, and the bottom only when the top holds. Example: right edge at x
    /// 5, half-width 0.5 and picture at 4.8 give an offset of 0.2, below 0.5, so x becomes 4.5.
    /// </summary>
    private void CastBoundray(Vector3 addmoveV3)
    {
        UI_ControllerGame uiControlGame = UI_ControllerGame.Instence;
        //判定右边界
        float rightOffset = uiControlGame.m_rightTran.position.x - m_currentDrag.transform.position.x;
        if (rightOffset < m_currentDrag.m_slfeSpriteRenderer.bounds.extents.x)
        {
            m_currentDrag.transform.position = new Vector3(uiControlGame.m_rightTran.position.x - m_currentDrag.m_slfeSpriteRenderer.bounds.extents.x, m_currentDrag.transform.position.y, 0);
        }
        else
        {
            //判定左边界
            float leftOffset = uiControlGame.m_leftTran.position.x - m_currentDrag.transform.position.x;
            if (leftOffset > -m_currentDrag.m_slfeSpriteRenderer.bounds.extents.x)
            {
                m_currentDrag.transform.position = new Vector3(uiControlGame.m_leftTran.position.x + m_currentDrag.m_slfeSpriteRenderer.bounds.extents.x, m_currentDrag.transform.position.y, 0);
            }
        }

        float topOffset = uiControlGame.m_topTran.position.y - m_currentDrag.transform.position.y;
        if (topOffset < m_currentDrag.m_slfeSpriteRenderer.bounds.extents.y)
        {
            m_currentDrag.transform.position = new Vector3(m_currentDrag.transform.position.x, uiControlGame.m_topTran.position.y - m_currentDrag.m_slfeSpriteRenderer.bounds.extents.y, 0);
        }
        else
        {
            float bottomOffset = uiControlGame.m_bottomTran.position.y - m_currentDrag.transform.position.y;
            if (bottomOffset > -m_currentDrag.m_slfeSpriteRenderer.bounds.extents.y)
            {
                m_currentDrag.transform.position = new Vector3(m_currentDrag.transform.position.x, uiControlGame.m_bottomTran.position.y + m_currentDrag.m_slfeSpriteRenderer.bounds.extents.y, 0);
            }
        }
    }


    /// <summary>
    /// Hands a matched outline back for reuse. It adds id - 1 to the free outline indices, removes
    /// one occurrence of id from the on-screen ids, queues the item in m_currentLvelSkelechItemList
    /// and drops it from the matchable targets.
    /// </summary>
    public void destoryItem(int id, ItemScript item)
    {
        m_sceneSketchItemIdList.Add(id - 1);
        m_sceneHaveSketchIdList.Remove(id);
        m_currentLvelSkelechItemList.Add(item);
        m_targetItemList.Remove(item);
    }

    private void SetItemMove()
    {
        m_isSlowMoveSpeed = false;
    }

    /// <summary>
    /// Slows the columns and restores the level speed 2 seconds later through SetItemMove, called
    /// by name; a pending hint restore can end the slowdown sooner.
    /// </summary>
    private void setItemStop()
    {
        m_isSlowMoveSpeed = true;
        Invoke("SetItemMove", 2f);
    }

    /// <summary>
    /// Spawns picNum pictures and up to sketchNum outlines. Each picture takes a random remaining
    /// level id, which is removed so it is not shown again, and a random free picture slot. Each
    /// outline takes a random free outline index and an id from caculateSketchId, and uses queued
    /// items in order.
    /// </summary>
    public void CreatSkelechAndColor_Start(int picNum = 1, int sketchNum = 2)
    {
        
        if (m_currentLevelPictureIdList.Count > 0)
        {
            //创建图片的真实ID
            List<int> creatGameObjIdList = new List<int>();
            List<int> creatGameObjIdPositionIdList = new List<int>();
            //选出需要添加的图片id
            for (int j = 0; j < picNum; j++)
            {
                // Picks a random remaining picture id; its resource id, used for every sprite
                // list, is that id minus 1.
                int selectIndex = UnityEngine.Random.Range(0, m_currentLevelPictureIdList.Count);
                //图片所有资源的id,配置文件中的id(资源中的sprite存储的为assetbundle包的信息)
                int newResourceId = m_currentLevelPictureIdList[selectIndex] - 1;

                //创建过的键值
                creatGameObjIdList.Add(newResourceId);
                //从最大的id中去除
                m_currentLevelPictureIdList.Remove(newResourceId + 1);

                //随机选择将要创建的物体的位置下标
                int selectIndexPst = UnityEngine.Random.Range(0, m_scenePictureItemNullIdList.Count);
                //赋值需要创建的物体的真实位置下标
                int newIndexPst = m_scenePictureItemNullIdList[selectIndexPst];
                creatGameObjIdPositionIdList.Add(newIndexPst);
                //从空的键值列表中除去
                m_scenePictureItemNullIdList.Remove(newIndexPst);

                //创建物体
                //物体的idList下标
                m_colorItemList[newIndexPst].gameObject.SetActive(true);
                // Pictures are initialized with their shadow and colour sprites and true; outlines
                // are initialized later with false.
                m_colorItemList[newIndexPst].init(m_showderSpriteLists[newResourceId], m_colorSpriteLists[newResourceId], newResourceId, true, new List<int>(), null);

            }
        }

        List<int> creatsketchGameObjIdList = new List<int>();
        List<int> creatsketchGameObjIdPositionIdList = new List<int>();
        // Caps the count so shown outlines never exceed the level maximum: with a maximum of 6, 5
        // shown and 2 asked for, only 1 is made.
        if(m_targetItemList.Count+ sketchNum > m_currentLevelSkecthMaxNum)
        {
            sketchNum = m_currentLevelSkecthMaxNum - m_targetItemList.Count;
        }
        for (int i = 0; i < sketchNum; i++)
        {

            //随机选择将要创建的物体的位置下标
            int index = UnityEngine.Random.Range(0, m_sceneSketchItemIdList.Count);
            //赋值需要创建的物体的真实位置下标
            int indexPst = m_sceneSketchItemIdList[index];
            creatsketchGameObjIdPositionIdList.Add(indexPst);

            //图片所有资源的id
            int newResourceId = 0;
            // caculateSketchId returns an index into m_currentLevelSketchIdList whose id is not
            // already shown twice.
            int selectIndex = caculateSketchId();
            newResourceId = m_currentLevelSketchIdList[selectIndex] - 1;
            creatsketchGameObjIdList.Add(newResourceId);
            newResourceId = creatsketchGameObjIdList[i];


            // Queued items are used by loop index; when fewer are queued than requested, the extra
            // pass only logs.
            if (m_currentLvelSkelechItemList.Count > i)
            {
                m_currentLvelSkelechItemList[i].gameObject.SetActive(true);
                m_currentLvelSkelechItemList[i].init(m_skelechSpriteLists[newResourceId], m_colorSpriteLists[newResourceId], newResourceId, false, new List<int>(), null);
                m_targetItemList.Add(m_currentLvelSkelechItemList[i]);
                m_sceneHaveSketchIdList.Add(newResourceId);

                m_sceneSketchItemIdList.Remove(indexPst);
            }
            else {
                Debug.Log(i+"/////");
            }


        }

        
        // Queued items not used here are dropped, so later calls reuse only outlines handed back
        // by destoryItem.
        m_currentLvelSkelechItemList.Clear();

    }

    /// <summary>
    /// Draws a random outline id. If that resource id already appears twice in
    /// m_sceneHaveSketchIdList, it draws again recursively until it gets one that appears fewer
    /// than two times.
    /// </summary>
    private int caculateSketchId()
    {
        int index = UnityEngine.Random.Range(0, m_currentLevelSketchIdList.Count);
        int id = m_currentLevelSketchIdList[index] - 1;
        int num = 0;
        for (int c = 0; c < m_sceneHaveSketchIdList.Count; c++)
        {
            if (m_sceneHaveSketchIdList[c] == id)
            {
                num++;
            }
        }

        if(num >=2)
        {
            Debug.Log(id);
            index = caculateSketchId();
        }

        return index;
    }




    /// <summary>
    /// 读取当前关卡所有数据
    /// </summary>
    public void loadCurrentLvelData(Level_DataPro levelDataPro)
    {
        // Sprite lists are taken by reference from UI_Common, so every level shares them.
        m_colorSpriteLists = UI_Common.Instence.m_pictureSpriteLists;

        m_skelechSpriteLists = UI_Common.Instence.m_skelechSpriteLists;
        m_showderSpriteLists = UI_Common.Instence.m_shaderSpriteLists;

        m_currentFinishNum = 0;
        wrongNum = 0;
        m_currentLevelNeedFinishNum = levelDataPro.att_picture_FinishNum;

        m_currentLevelPictureIdList.Clear();
        // Picture ids are copied because spawning removes from this list; the outline id list
        // below is assigned directly, since nothing here removes from it.
        for (int i = 0; i < levelDataPro.att_picture_IdList.Count; i++)
        {
            m_currentLevelPictureIdList.Add(levelDataPro.att_picture_IdList[i]);
        }

        m_moveSpeed = levelDataPro.att_moveSpeed;

        m_currentLevelSketchIdList = levelDataPro.att_sketch_IdList;

        resetData();
    }
    #region 重置数据
    private void resetData()
    {
        m_currentItemScript = null;
        m_lastItemScript = null;

        // The left column starts at the origin and the right one 4.5 units to its right.
        m_leftItemPansent.localPosition = new Vector3(0, 0, 0);
        m_rightItemPansent.localPosition = new Vector3(4.5f, 0, 0);
 
        for (int i = 0; i < m_skelechItemList.Count; i++)
        {
            m_skelechItemList[i].gameObject.SetActive(false);
        }

       

        for (int i = 0; i < m_colorItemList.Count; i++)
        {
            m_colorItemList[i].gameObject.SetActive(false);
        }


        m_sceneSketchItemIdList.Clear();
        m_scenePictureItemNullIdList.Clear();

        // Every outline index from 0 to one less than the level maximum starts free, as do picture
        // slots 0 to 2.
        for (int j = 0; j < m_currentLevelSkecthMaxNum; j++)
        {
            m_sceneSketchItemIdList.Add(j);
        }

        for (int j = 0; j < 3; j++)
        {
            m_scenePictureItemNullIdList.Add(j);
        }

        m_sceneHaveSketchIdList.Clear();
        m_targetItemList.Clear();
        m_alreadyCreatPictureIdList.Clear();

        

      

        // Half the maximum goes to each side: with a maximum of 6, three items from each end of
        // the pool are queued.
        setCurrentLevelItemCount(m_currentLevelSkecthMaxNum / 2);
    }

    private void setCurrentLevelItemCount(int itemCount = 3)
    {
        m_currentLvelSkelechItemList.Clear();
        // Spreads itemCount items over 12.5 units: for 3, the spacing is about 4.17.
        specDis = 12.5f / itemCount;
        for (int i = 0; i < itemCount; i++)
        {
            m_currentLvelSkelechItemList.Add(m_skelechItemList[i]);
        }
        // Takes the last itemCount pool items, from the end: with 8 items and itemCount 3, indices
        // 7, 6 and 5.
        for (int j = m_skelechItemList.Count - 1; j > m_skelechItemList.Count - itemCount - 1; j--)
        {
            m_currentLvelSkelechItemList.Add(m_skelechItemList[j]);
        }

        for (int i = 0; i < m_currentLvelSkelechItemList.Count; i++)
        {
            if (i < itemCount)
            {
                // Front items go down from y 6.5 and back items go up from y -5, all at x -2.25;
                // for itemCount 3 that gives 6.5, 2.33 and -1.83, then -5, -0.83 and 3.33.
                m_currentLvelSkelechItemList[i].transform.localPosition = new Vector3(-2.25f, 6.5f - i * specDis, 0);
            }
            else
            {
                m_currentLvelSkelechItemList[i].transform.localPosition = new Vector3(-2.25f, -5 + (i - itemCount) * specDis, 0);
            }
            m_currentLvelSkelechItemList[i].m_id = i + 1;
        }

    }
    #endregion

    /// <summary>
    /// Helps with one match. It slows the columns, flashes the first active picture counted from a
    /// randomly chosen end, and turns one random shown outline with a different sprite id into that
    /// picture's outline, swapping the ids in m_sceneHaveSketchIdList. Normal speed returns after 3
    /// seconds.
    /// </summary>
    public void hintLevel()
    {
        // -2 marks that no active picture has been found yet; the guard in both loops stops after
        // the first one.
        int spriteId = -2;
        bool isRight = false;
        m_isSlowMoveSpeed = true;
        // Range with integer bounds excludes the top, so this is 0 or 1, a coin flip for the
        // search direction.
        int selectIndex = UnityEngine.Random.Range(0, 2);
        if (selectIndex == 0)
        {
            for (int i = 0; i < m_colorItemList.Count; i++)
            {
                if (spriteId < 0 && m_colorItemList[i].gameObject.activeSelf)
                {
                    spriteId = m_colorItemList[i].m_spriteId;
                    m_colorItemList[i].playAnimator("HintFlash");
                }
            }
        }
        else
        {
            for (int i = m_colorItemList.Count - 1; i >= 0; i--)
            {
                if (spriteId < 0 && m_colorItemList[i].gameObject.activeSelf)
                {
                    spriteId = m_colorItemList[i].m_spriteId;
                    m_colorItemList[i].playAnimator("HintFlash");
                }
            }
        }

        List<ItemScript> targetWrongSketchList = new List<ItemScript>();
        for (int i = 0; i < m_targetItemList.Count; i++)
        {
            if (m_targetItemList[i].m_spriteId == spriteId)
            {
                Debug.Log(m_targetItemList[i].m_id);
            }
            else
            {
                targetWrongSketchList.Add(m_targetItemList[i]);
            }
        }

        Debug.Log("新建一个");
        // With no picture on screen, or no other outline to turn, only the slowdown applies.
        if (spriteId >= 0 && targetWrongSketchList.Count > 0)
        {
            int c = UnityEngine.Random.Range(0, targetWrongSketchList.Count);
            m_sceneHaveSketchIdList.Remove(targetWrongSketchList[c].m_spriteId);
            m_sceneHaveSketchIdList.Add(spriteId);
            targetWrongSketchList[c].gameObject.SetActive(true);
            targetWrongSketchList[c].init(m_skelechSpriteLists[spriteId], m_colorSpriteLists[spriteId], spriteId, false, new List<int>(), null);
        }

        Invoke("setHintSlowSpeed", 3f);
    }

    private void setHintSlowSpeed()
    {
        m_isSlowMoveSpeed = false;
    }


}
