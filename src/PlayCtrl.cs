/*
 * Runs the drag-and-match play of a puzzle level: the player drags a picture item onto the outline
 * item with the same sprite id, and the level ends after enough matches. loadCurrentLvelData
 * copies the level's id lists and fills the board through resetData, CreatPicture and CreatSketch.
 * Update handles press, drag and release each frame, and a match schedules dragToTrueAndFinish,
 * which hides the pair and then either ends the level or refills the board according to the break
 * rule. Shared lists hold the bookkeeping: free slot indexes, sprite ids on show, and
 * m_targetItemList of outlines still waiting. After four idle seconds, a hint animation plays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayCtrl : MonoBehaviour
{
    public E_breakRule e_BreakRule;
    public E_moveDirType e_MoveDirType;
    public E_moveType e_MoveType;
    public Camera m_cam;
    public Vector3 m_mousePos;
    public ItemScript m_currentDrag;
    private ItemScript m_currentDragFinish;
    private ItemScript m_currentDragTarget;
    /// <summary>
    /// Matches made this level; reset in loadCurrentLvelData and compared with
    /// m_currentLevelNeedFinishNum to end the level.
    /// </summary>
    public int m_currentFinishNum;
    public int m_currentLevelNeedFinishNum;
    public int m_currentLevelSkecthMaxNum;
    /// <summary>
    /// resetData sets these to the number of picture and outline slots, so a fresh fill tries every
    /// slot.
    /// </summary>
    public int m_startPictureNum;
    public int m_startSketchNum;
    public float m_moveSpeed;
    public float m_slowSpeed = 0.15f;
    /// <summary>
    /// hintLevel raises m_isSlowMoveSpeed for two seconds and a match raises m_isStopMove for 1.3
    /// seconds; each is cleared by an Invoke.
    /// </summary>
    public bool m_isSlowMoveSpeed;
    public bool m_isStopMove;

    /// <summary>
    /// 关卡的数据列表 和图片类型列表
    /// </summary>
    public List<float> m_element_dataList = new List<float>();
    /// <summary>
    /// Passed to every item init; when it contains 2, dragToTrueAndFinish reshuffles the outlines
    /// after a match.
    /// </summary>
    public List<int> m_element_TypeList = new List<int>();

    /// <summary>
    /// 得到所有的 轮廓图片 和 存放处图片<音效用>
    /// </summary>
    public List<ItemScript> m_skelechItemList = new List<ItemScript>();
    public List<ItemScript> m_pictureItemList = new List<ItemScript>();

    /// <summary>
    /// 全部的图片列表
    /// </summary>
    public List<Sprite> m_pictureSpriteLists = new List<Sprite>();
    public List<Sprite> m_skelechSpriteLists = new List<Sprite>();
    public List<Sprite> m_showderSpriteLists = new List<Sprite>();
    /// <summary>
    /// /当前关卡的 图片和轮廓图片的列表
    /// </summary>
    public List<int> m_currentLevelPictureIdList = new List<int>();
    public List<int> m_currentLevelSketchIdList = new List<int>();
    /// <summary>
    /// 当前场景中 的 图片和轮廓图的 ID
    /// </summary>
    public List<int> m_sceneHavePictureIdList = new List<int>();
    /// <summary>
    /// Indexes into m_pictureItemList of free picture slots; CreatPicture fills the first one and a
    /// match returns the matched picture's slot.
    /// </summary>
    public List<int> m_scenePictureItemNullIdList = new List<int>();
    /// <summary>
    /// Sprite ids currently shown as outlines; elementType_Transfer shuffles this set over the
    /// active outlines.
    /// </summary>
    public List<int> m_sceneHaveSketchIdList = new List<int>();
    /// <summary>
    /// Indexes into m_skelechItemList of free outline slots; CreatSketch picks one of them at
    /// random.
    /// </summary>
    public List<int> m_sceneSketchItemIdList = new List<int>();
    /// <summary>
    /// 当前场景中多出来的轮廓图
    /// </summary>
    public List<ItemScript> currentSceneUselessSketchItemList = new List<ItemScript>();
    /// <summary>
    /// 当前场景的目标图片列表
    /// </summary>
    public List<ItemScript> m_targetItemList = new List<ItemScript>();
    /// <summary>
    /// Counts pieces released without a match this level; it is passed to OverGame.
    /// </summary>
    private int wrongNum = 0;
    private float m_hintInTimer;



    /// <summary>
    /// True while no item is held; only then does the idle hint timer in Update advance.
    /// </summary>
    private bool m_isNotControl = true;
    private UI_ControllerGame uI_Manage = UI_ControllerGame.Instence;
    void Start()
    {
        m_cam = Camera.main;
    }

    void Update()
    {
        // Input is ignored while the game UI is missing, while att_isfinishOne is set, or while
        // the common UI's stop flag is on.
        if (UI_ControllerGame.Instence == null)
        {
            return;
        }
        if (UI_ControllerGame.Instence.att_isfinishOne)
        {
            return;
        }
        if(UI_Common.Instence != null)
        {
            if (UI_Common.Instence.m_isClickStop)
                return;
        }

        // 按下鼠标 碰撞
        if (Input.GetMouseButtonDown(0))
        {
            // With a zero direction the ray only hits 2D colliders under the pointer, and the mask
            // 1 << 10 limits it to layer 10.
            RaycastHit2D hitInfo = Physics2D.Raycast(m_cam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 1000, 1 << 10);

            if (hitInfo.collider != null)
            {
                m_isNotControl = false;
                m_currentDrag = hitInfo.collider.gameObject.GetComponent<ItemScript>();
                // Only center-type items can be dragged; pressing any other item on that layer
                // clears the drag.
                if (m_currentDrag.e_ItemType == E_itemType.e_center)
                {
                    if(m_currentDrag != null)
                    {
                        if (VoiceContorller.Instence != null)
                        {
                            VoiceContorller.Instence.PlayClip_8();
                        }
                        m_currentDrag.creatCurrentEmoji(3);
                        m_currentDrag.playAnimator("picture_xuanzhong");
                        // Picking an item lifts its render order for the drag, and it also
                        // completes the tutorial's finger step.
                        m_currentDrag.setAllChildOrderToUnder();
                        if (Teaching.Instance.att_state == ETeachingState.e_finger)
                        {
                            Teaching.Instance.completeTeaching();
                        }
                    }
                    //记录鼠标的位置;
                    m_mousePos = m_cam.ScreenToWorldPoint(Input.mousePosition);
                }
                else
                {
                    m_currentDrag = null;
                }
            
            }
        }

        #region drag
        if (Input.GetMouseButton(0))
        {
            // Holding the button resets the idle hint timer even when no item is held.
            m_hintInTimer = 0f;
            if (m_currentDrag != null)
            {
                //防止快点导致的与提示冲突
                m_isNotControl = false;
                // The item moves by the pointer's world delta since the last frame instead of
                // snapping to the pointer, so the grab offset is kept.
                Vector3 addMoveV3 = m_cam.ScreenToWorldPoint(Input.mousePosition) - m_mousePos;
                m_currentDrag.transform.position += addMoveV3;
                //记录鼠标的位置
                m_mousePos = m_cam.ScreenToWorldPoint(Input.mousePosition);
                // The moved item is clamped inside the play area before the match test.
                CastBoundray(addMoveV3);
            }
            if (m_currentDrag == null)
            {
                return;
            }
            // A match needs the same sprite id and centres no more than 0.2 world units apart; the
            // first outline that qualifies wins.
            for (int i = 0; i < m_targetItemList.Count; i++)
            {
                //判断拼图是否完成
                if (m_currentDrag.m_spriteId == m_targetItemList[i].m_spriteId && Vector3.Distance(m_currentDrag.transform.position, m_targetItemList[i].transform.position) <= 0.2f)
                {
                   
                    // The piece snaps onto the outline, with z forced to 0.
                    m_currentDrag.transform.position = new Vector3(m_targetItemList[i].transform.position.x, m_targetItemList[i].transform.position.y, 0);
                    Debug.Log("拼上了");
                    // itemTrue is called on every waiting outline, not only the matched one.
                    for (int j = 0; j < m_targetItemList.Count; j++)
                    {
                        m_targetItemList[j].itemTrue();
                    }
                    Teaching.Instance.completeTeaching();
                    m_currentDragTarget = m_targetItemList[i];
                    m_currentDragTarget.e_ItemState = E_itemState.e_finish;
                    m_currentDragTarget.cancelActive();
                    m_currentDrag.setStarTxActive();
                    // The picture's slot goes back to the free picture slots and the outline's
                    // slot back to the free outline slots, and the sprite id leaves both lists of
                    // shown ids.
                    m_scenePictureItemNullIdList.Add(m_currentDrag.m_id);
                    m_sceneSketchItemIdList.Add(m_currentDragTarget.m_id);
                    m_sceneHavePictureIdList.Remove(m_currentDragTarget.m_spriteId);
                    m_sceneHaveSketchIdList.Remove(m_currentDragTarget.m_spriteId);
                    // The outline leaves the waiting list, so it cannot be matched again.
                    m_targetItemList.Remove(m_currentDragTarget);

                    m_currentFinishNum++;

                    m_currentDrag.e_ItemState = E_itemState.e_finish;
                    m_currentDrag.creatCurrentEmoji(4);
                    m_currentDragFinish = m_currentDrag;
                    setItemStop();

                    //播放音效
                    if ((m_currentFinishNum % 3) == 1)
                    {
                        // Praise sounds cycle with the match count: matches 1, 4 and 7 play clip
                        // 5; matches 2, 5 and 8 play clip 6; multiples of 3 play clip 7.
                        if(VoiceContorller.Instence != null)
                        {
                            VoiceContorller.Instence.PlayClip_5();
                        }
                       
                    }
                    else if ((m_currentFinishNum % 3) == 2)
                    {
                        if (VoiceContorller.Instence != null)
                        {
                            VoiceContorller.Instence.PlayClip_6();
                        }
                        
                    }
                    else
                    {
                        if (VoiceContorller.Instence != null)
                        {
                            VoiceContorller.Instence.PlayClip_7();
                        }
                       
                    }
                    
                    //增加计时器
                    UI_ControllerGame.Instence.AddTimer(m_currentDragFinish.transform.position);

                    #region 判断是否是教学
                    // In level 1 of play type 1 nothing is scheduled here, so the pair stays until
                    // jiesuan runs the finish step; otherwise the finish runs 0.8 seconds later.
                    if (PlayerAccountDB.GetPlayGameType == 1 && PlayerAccountDB.CurrentLevel == 1)
                    {
                    }
                    else
                    {
                        //给动效执行时间
                        Invoke("dragToTrueAndFinish", 0.8f);
                    }
                    #endregion

                    // Reaching the target count stops play at once, before the delayed finish
                    // runs.
                    if (m_currentFinishNum >= m_currentLevelNeedFinishNum)
                    {
                        UI_ControllerGame.Instence.att_isStartPlayGame = false;
                    }

                    m_currentDrag.setAllChildOrderToDown();
                    // Clearing the drag makes the check below return, which ends this frame's
                    // input handling.
                    m_currentDrag = null;
                    // The match ends the drag (its release is not seen while the finish is
                    // pending), so the idle timer may run again.
                    m_isNotControl = true;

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
            if (m_currentDrag == null)
            {
                return;
            }
            m_isNotControl = true;
            // A piece released without a match springs back to its start position and counts as a
            // wrong try.
            if (m_currentDrag.e_ItemState == E_itemState.e_unFinish)
            {
                SpringMotion tmpSpring = SpringMotion.addSpringMotion(m_currentDrag.gameObject);
                tmpSpring.init(m_currentDrag.m_defaultPst, 30, 1.8f, 0.25f, 2.7f);
                m_currentDrag.setAllChildOrderToDown();
                m_currentDrag.creatCurrentEmoji(5);
                wrongNum++;
                m_currentDrag.playAnimator("picture_shibai");
                if (VoiceContorller.Instence != null)
                {
                    VoiceContorller.Instence.PlayClip_12();
                }
                
            }
       

  
            m_currentDrag = null;
        }
        #endregion

        //长时间没有操作 播放提示动画
        if (m_isNotControl)
        {
            // At 60 fps, about 240 idle frames pass before the hint plays; after that the timer
            // restarts.
            m_hintInTimer += Time.deltaTime;
            if (m_hintInTimer >= 4f)
            {
                UI_ControllerGame.Instence.m_hintAnimator.Play("tishi");
                m_hintInTimer = 0f;
            }
        }
        else
        {
            m_hintInTimer = 0f;
        }
    }

    /// <summary>
    /// 组件完成 到最终完成阶段处理
    /// </summary>
    private void dragToTrueAndFinish()
    {
        // Hides the pair stored at match time; this runs 0.8 seconds after the match or when
        // jiesuan calls it.
        m_currentDragFinish.gameObject.SetActive(false);
        m_currentDragTarget.gameObject.SetActive(false);
        // Update returns while att_isfinishOne is set, so clearing it lets input through again.
        UI_ControllerGame.Instence.att_isfinishOne = false;
        //判断本关是否完成
        if (m_currentFinishNum >= m_currentLevelNeedFinishNum)
        {
            Debug.Log("完成了一关");
            UI_ControllerGame.Instence.OverGame(wrongNum);

        }
        else
        {
            //调用刷新图片方法
            //第一种
            if (e_BreakRule == E_breakRule.e_rule_1)
            {
                // Rule 1 refills the board only after each full set. With 4 picture slots, after
                // matches 4, 8 and so on, resetData frees every slot and new pictures and outlines
                // are laid out.
                if (m_currentFinishNum % m_startPictureNum == 0)
                {
                    resetData();
                    CreatPicture(m_startPictureNum);
                    CreatSketch(m_startSketchNum);
                }

            }
            //第二种
            else if (e_BreakRule == E_breakRule.e_rule_2)
            {
                // Rule 2 adds one picture into the first free picture slot and adds no outline.
                CreatPicture(1);
            }
            //第三种
            else
            {
                // Other rules add a picture, free one extra outline through removeSceneSketch, and
                // lay out two outlines.
                CreatPicture(1);
                removeSceneSketch();
                CreatSketch(2);
            }

            //进行元素转换 （现在是随机换）
            if (m_element_TypeList.Contains(2))
            {
                // When the level's type list contains 2, the remaining outlines swap sprites among
                // themselves.
                elementType_Transfer();
            }

        }


    }
    /// <summary>
    /// 施放边界
    /// </summary>
    /// <param name="addmoveV3">每次移动的 幅度</param>
    private void CastBoundray(Vector3 addmoveV3)
    {
        // Each edge uses a signed distance, so a centre beyond the edge is also pulled back.
        // Example: extents.x 0.5, right edge at 3, centre at 2.8 moves to 2.5.
        float tmpRightDist = uI_Manage.m_rightTran.position.x - m_currentDrag.transform.position.x;
        // Right is tested before left and top before bottom, so if the item is wider or taller
        // than the play area, the right or top edge wins.
        if (tmpRightDist < m_currentDrag.m_slfeSpriteRenderer.bounds.extents.x)
        {
            m_currentDrag.transform.position = new Vector3(uI_Manage.m_rightTran.position.x - m_currentDrag.m_slfeSpriteRenderer.bounds.extents.x, m_currentDrag.transform.position.y, 0);
        }
        else
        {
            float tmpLeftDist = uI_Manage.m_leftTran.position.x - m_currentDrag.transform.position.x;
            if (tmpLeftDist > -m_currentDrag.m_slfeSpriteRenderer.bounds.extents.x)
            {
                m_currentDrag.transform.position = new Vector3(uI_Manage.m_leftTran.position.x + m_currentDrag.m_slfeSpriteRenderer.bounds.extents.x, m_currentDrag.transform.position.y, 0);
            }
        }

        float tmpTopDist = uI_Manage.m_topTran.position.y - m_currentDrag.transform.position.y;
        if (tmpTopDist < m_currentDrag.m_slfeSpriteRenderer.bounds.extents.y)
        {
            m_currentDrag.transform.position = new Vector3(m_currentDrag.transform.position.x, uI_Manage.m_topTran.position.y - m_currentDrag.m_slfeSpriteRenderer.bounds.extents.y, 0);
        }
        else
        {
            float tmpBottomDist = uI_Manage.m_bottomTran.position.y - m_currentDrag.transform.position.y;
            if (tmpBottomDist > -m_currentDrag.m_slfeSpriteRenderer.bounds.extents.y)
            {
                m_currentDrag.transform.position = new Vector3(m_currentDrag.transform.position.x, uI_Manage.m_bottomTran.position.y + m_currentDrag.m_slfeSpriteRenderer.bounds.extents.y, 0);
            }
        }
    }




    /// <summary>
    /// 生成拼图的方法
    /// </summary>
    /// <param name="picNum">产生拼图的数量</param>
    private void CreatPicture(int picNum)
    {
        /*********防止空创捷*******/
        if (m_currentLevelPictureIdList.Count <= 0)
        {
            // Nothing is created when the level has no picture ids left or no slot is free; the
            // rest of the requested count is then dropped.
            return;
        }
        /*********防止空创捷*******/
        if (m_scenePictureItemNullIdList.Count <= 0)
        {
            return;
        }
        // Level ids start at 1 and the sprite lists at 0, so id 3 uses sprite index 2.
        int tmpSpriteId = m_currentLevelPictureIdList[0] - 1;
        m_sceneHavePictureIdList.Add(tmpSpriteId);
        m_currentLevelPictureIdList.Remove(m_currentLevelPictureIdList[0]);

        /****取第一个空位置进行图片实例化*******************/
        int tmpItemID = m_scenePictureItemNullIdList[0];
        m_pictureItemList[tmpItemID].gameObject.SetActive(true);
        // The same sprite index selects both the shadow and the picture sprite; the flag passed is
        // true for pictures and false for outlines.
        m_pictureItemList[tmpItemID].init(m_showderSpriteLists[tmpSpriteId], m_pictureSpriteLists[tmpSpriteId], tmpSpriteId, true, m_element_TypeList, this);
        m_scenePictureItemNullIdList.Remove(tmpItemID);
        picNum--;
        // The method calls itself once per remaining picture: picNum 3 fills up to three slots and
        // stops early if ids or slots run out.
        if (picNum > 0)
        {
            CreatPicture(picNum);
            return;
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// 产生轮廓图
    /// </summary>
    /// <param name="sketchNum">产生轮廓图的数量</param>
    private void CreatSketch(int sketchNum)
    {
        if (m_currentLevelSketchIdList.Count <= 0)
        {
            return;
        }
        // The head id is consumed, so outlines appear in the order the level lists them.
        int tmpSpriteId = m_currentLevelSketchIdList[0] - 1;
        m_currentLevelSketchIdList.Remove(m_currentLevelSketchIdList[0]);

        /****随机一个位置 完成 轮廓图 实例化*******************/
        int tmpIndex = UnityEngine.Random.Range(0, m_sceneSketchItemIdList.Count);
        int tmpItemID = m_sceneSketchItemIdList[tmpIndex];
        m_skelechItemList[tmpItemID].gameObject.SetActive(true);
        m_skelechItemList[tmpItemID].init(m_skelechSpriteLists[tmpSpriteId], null, tmpSpriteId, false, m_element_TypeList, this);
        // Each new outline joins m_targetItemList, the list Update matches against.
        m_targetItemList.Add(m_skelechItemList[tmpItemID]);

        m_sceneHaveSketchIdList.Add(tmpSpriteId);
        m_sceneSketchItemIdList.Remove(tmpItemID);

        sketchNum--;
        if (sketchNum > 0)
        {
            CreatSketch(sketchNum);
            return;
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// 去除多余的轮廓图
    /// </summary>
    private void removeSceneSketch()
    {
        // When the level has no outline ids left, no outline is freed.
        if (m_currentLevelSketchIdList.Count <= 0)
        {
            return;
        }
        // Collected afresh each call, so an outline freed earlier (and maybe reused) is not freed
        // again.
        currentSceneUselessSketchItemList.Clear();
        for (int i = 0; i < m_targetItemList.Count; i++)
        {
            // Outlines with a sprite id above 15 count as extra, and at most one of them is freed
            // per call.
            if (m_targetItemList[i].m_spriteId > 15)
            {
                currentSceneUselessSketchItemList.Add(m_targetItemList[i]);
            }
        }
        int tmpIndex = 0;
        for (int i = 0; i < currentSceneUselessSketchItemList.Count; i++)
        {
            if (tmpIndex < 1)
            {
                tmpIndex++;
                // Freeing puts its slot back among the free outline slots and drops it from the
                // targets; its object stays active until CreatSketch reuses the slot.
                m_sceneSketchItemIdList.Add(currentSceneUselessSketchItemList[i].m_id);
                m_targetItemList.Remove(currentSceneUselessSketchItemList[i]);
                currentSceneUselessSketchItemList.Remove(currentSceneUselessSketchItemList[i]);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// 转化图片类型
    /// </summary>
    private void elementType_Transfer()
    {
        //随机乱序
        List<int> tmpIdList = new List<int>();
        // The shown outline ids are copied, then drawn in random order until each one has been
        // taken once, which shuffles them.
        for (int i = 0; i < m_sceneHaveSketchIdList.Count; i++)
        {
            tmpIdList.Add(m_sceneHaveSketchIdList[i]);
        }
        List<int> tmpSketchIdList = new List<int>();
        int tmpSketchNum = tmpIdList.Count;
        while (tmpSketchIdList.Count < tmpSketchNum)
        {
            int tmpIndex = UnityEngine.Random.Range(0, tmpIdList.Count);
            if (!tmpSketchIdList.Contains(tmpIdList[tmpIndex]))
            {
                tmpSketchIdList.Add(tmpIdList[tmpIndex]);
                tmpIdList.Remove(tmpIdList[tmpIndex]);
            }
        }

        //掉出活动轮廓图
        List<ItemScript> tmpMoveList = new List<ItemScript>();
        // Every active outline is switched off and on again and re-initialised with the next
        // shuffled id, in slot order.
        for (int i = 0; i < m_skelechItemList.Count; i++)
        {
            if (m_skelechItemList[i].gameObject.activeSelf)
            {
                m_skelechItemList[i].gameObject.SetActive(false);
                tmpMoveList.Add(m_skelechItemList[i]);
            }
        }
        for (int i = 0; i < tmpMoveList.Count; i++)
        {
            tmpMoveList[i].gameObject.SetActive(true);
            tmpMoveList[i].init(m_skelechSpriteLists[tmpSketchIdList[i]], m_pictureSpriteLists[1], tmpSketchIdList[i], false, m_element_TypeList, this);
        }

    }
    


    /// <summary>
    /// 获取当前关卡的 关卡数据 和 图片id
    /// </summary>
    /// <param name="levelDataPro">当前关卡 传入的数据</param>
    public void loadCurrentLvelData(Level_DataPro levelDataPro)
    {
        // These lists are shared with UI_Common, not copied.
        m_pictureSpriteLists = UI_Common.Instence.m_pictureSpriteLists;
        m_skelechSpriteLists = UI_Common.Instence.m_skelechSpriteLists;
        m_showderSpriteLists = UI_Common.Instence.m_shaderSpriteLists;

        m_currentFinishNum = 0;
        wrongNum = 0;
        // Picture and outline ids are copied item by item, so CreatPicture and CreatSketch can
        // consume them without changing levelDataPro.
        m_currentLevelNeedFinishNum = levelDataPro.att_picture_FinishNum;
        // A new level starts from its own ids only.
        m_currentLevelPictureIdList.Clear();
        m_currentLevelSketchIdList.Clear();
        for (int i = 0; i < levelDataPro.att_picture_IdList.Count; i++)
        {
            m_currentLevelPictureIdList.Add(levelDataPro.att_picture_IdList[i]);
        }
        for (int i = 0; i < levelDataPro.att_sketch_IdList.Count; i++)
        {
            m_currentLevelSketchIdList.Add(levelDataPro.att_sketch_IdList[i]);
        }

        m_moveSpeed = levelDataPro.att_moveSpeed;

        m_element_dataList = levelDataPro.att_element_DataList;
        m_element_TypeList = levelDataPro.att_element_Type;
        // resetData runs first, so the start counts equal the slot counts and every slot is free
        // before the board is filled.
        resetData();
        CreatPicture(m_startPictureNum);
        CreatSketch(m_startSketchNum);
    }
    /// <summary>
    /// 重置 当前数据
    /// </summary>
    private void resetData()
    {
        m_startPictureNum = m_pictureItemList.Count;
        m_startSketchNum = m_skelechItemList.Count;
        m_sceneSketchItemIdList.Clear();
        m_scenePictureItemNullIdList.Clear();
        for (int i = 0; i < m_skelechItemList.Count; i++)
        {
            m_sceneSketchItemIdList.Add(i);
            // Each item's m_id is its slot index, which is the value the free-slot lists store.
            m_skelechItemList[i].m_id = i;
        }
        for (int i = 0; i < m_pictureItemList.Count; i++)
        {
            m_scenePictureItemNullIdList.Add(i);
            m_pictureItemList[i].m_id = i;
            //强猪播放
            m_pictureItemList[i].gameObject.SetActive(false);
            m_pictureItemList[i].gameObject.SetActive(true);
        }
        // Clears the shown outline ids and the waiting targets for the new layout.
        m_sceneHaveSketchIdList.Clear();
        m_targetItemList.Clear();
    }

    /// <summary>
    /// 关卡提示 闪烁一张图片和它对应的轮廓图
    /// </summary>
    public void hintLevel()
    {
        // -2 means no picture found yet; only the first active picture met in the scan flashes.
        int tmpHintSpriteId = -2;
        setItemSpeedSlow();
        // The scan runs from the front or the back at random, so the hint does not always favour
        // the first slot.
        int tmpDir = UnityEngine.Random.Range(0, 2);
        if (tmpDir == 0)
        {
            for (int i = 0; i < m_pictureItemList.Count; i++)
            {
                if (tmpHintSpriteId < 0 && m_pictureItemList[i].gameObject.activeSelf)
                {
                    tmpHintSpriteId = m_pictureItemList[i].m_spriteId;
                    m_pictureItemList[i].playAnimator("HintFlash");
                }
            }
        }
        else
        {
            for (int i = m_pictureItemList.Count - 1; i >= 0; i--)
            {
                if (tmpHintSpriteId < 0 && m_pictureItemList[i].gameObject.activeSelf)
                {
                    tmpHintSpriteId = m_pictureItemList[i].m_spriteId;
                    Debug.Log(tmpHintSpriteId);
                    m_pictureItemList[i].playAnimator("HintFlash");
                }
            }
        }

        for (int i = 0; i < m_targetItemList.Count; i++)
        {
            if (m_targetItemList[i].m_spriteId != tmpHintSpriteId)
            {
                continue;
            }
            // When items move and the matching outline is near an edge, it swaps places with the
            // first target that is not near an edge before it flashes; if none is found, the
            // search goes on and may flash nothing.
            if (m_moveSpeed > 0f && CastBoundrayToHint(m_targetItemList[i]))
            {
                //目标在边界附近 与一个不在边界的轮廓图交换位置
                for (int j = 0; j < m_targetItemList.Count; j++)
                {
                    if (!CastBoundrayToHint(m_targetItemList[j]))
                    {
                        Vector3 tmpPos = m_targetItemList[i].transform.position;
                        m_targetItemList[i].transform.position = m_targetItemList[j].transform.position;
                        m_targetItemList[j].transform.position = tmpPos;
                        m_targetItemList[i].playAnimator("HintFlash");
                        return;
                    }
                }
            }
            else
            {
                m_targetItemList[i].playAnimator("HintFlash");
                return;
            }
        }
    }

    //是否在边界附近
    private bool CastBoundrayToHint(ItemScript item)
    {
        // Unlike CastBoundray, the left, top and bottom tests use the absolute distance. For
        // example, with extents.y 0.4, the top edge at 5 and the centre at 4.7, the gap is 0.3,
        // which is under 0.4, so the item counts as near.
        bool tmpIsMoveSlow = false;
        float tmpRightDist = uI_Manage.m_rightTran.position.x - item.transform.position.x;
        if (tmpRightDist < item.m_slfeSpriteRenderer.bounds.extents.x)
        {
            tmpIsMoveSlow = true;
        }
        else
        {
            float tmpLeftDist = uI_Manage.m_leftTran.position.x - item.transform.position.x;
            if (Mathf.Abs(tmpLeftDist) < item.m_slfeSpriteRenderer.bounds.extents.x)
            {
                tmpIsMoveSlow = true;
            }
        }

        float tmpTopDist = uI_Manage.m_topTran.position.y - item.transform.position.y;
        if (Mathf.Abs(tmpTopDist) < item.m_slfeSpriteRenderer.bounds.extents.y)
        {
            tmpIsMoveSlow = true;
        }
        else
        {
            float tmpBottomDist = uI_Manage.m_bottomTran.position.y - item.transform.position.y;
            if (Mathf.Abs(tmpBottomDist) < item.m_slfeSpriteRenderer.bounds.extents.y)
            {
                tmpIsMoveSlow = true;
            }
        }
        return tmpIsMoveSlow;
    }

    void SetItemSpeedSlowOver()
    {
        m_isSlowMoveSpeed = false;
    }

    void setItemSpeedSlow()
    {
        m_isSlowMoveSpeed = true;
        Invoke("SetItemSpeedSlowOver", 2f);
    }
    void SetItemMove()
    {
        m_isStopMove = false;
    }
    void setItemStop()
    {
        m_isStopMove = true;
        Invoke("SetItemMove", 1.3f);
    }
    /// <summary>
    /// Runs the finish step at once, without the 0.8 second delay used after a match in Update.
    /// </summary>
    public void jiesuan()
    {
        dragToTrueAndFinish();
    }
}
