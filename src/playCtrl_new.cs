/*
 * Runs a drag-and-match round in which the player drags a coloured picture piece onto the sketch
 * piece with the same sprite id. Update picks a piece with a layer-10 raycast, moves it by the
 * mouse delta, clamps it to the play area through CastBoundray, and snaps it when it comes within
 * 0.2 units of a matching target. A match frees both slots into the shared id lists, and
 * dragToTrue hides the pair one second later. dragToTrue then either ends the level or calls
 * CreatSkelechAndColor_Start, which refills slots from those lists. loadCurrentLvelData must run
 * first, because it loads the sprite lists and resets the slot pools that the spawner draws from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class playCtrl_new : MonoBehaviour
{

    public Camera m_cam;
    public Vector3 m_mousePos;

    public ItemScript m_currentDrag;
    /// <summary>
    /// Holds the dropped piece from a match until dragToTrue hides it. While it is set, no new
    /// piece can be picked up.
    /// </summary>
    ItemScript m_currentDragFinish;
    /// <summary>
    /// Holds the sketch piece the last match snapped to, for dragToTrue to hide.
    /// </summary>
    ItemScript m_currentDragTarget;

    public List<ItemScript> m_skelechItemList = new List<ItemScript>();

    public List<ItemScript> m_colorItemList = new List<ItemScript>();

    public List<Sprite> m_colorSpriteLists = new List<Sprite>();

    public List<Sprite> m_skelechSpriteLists = new List<Sprite>();
    public List<Sprite> m_showderSpriteLists = new List<Sprite>();


    /// <summary>
    /// Values are one-based sprite ids, so each use subtracts 1. The spawner removes each picture
    /// it draws, so no picture appears twice in a level.
    /// </summary>
    public List<int> m_currentLevelPictureIdList = new List<int>();
    public List<int> m_currentLevelSketchIdList = new List<int>();

    //当前场景 没有图  的list
    public List<int> m_scenePictureItemNullIdList = new List<int>();

    //当前场景  存在的图片Id
    public List<int> m_sceneHaveSketchIdList = new List<int>();

    //当前场景 有图 的list
    public List<int> m_sceneSketchItemIdList = new List<int>();

    /// <summary>
    /// Sketch pieces currently on screen and not yet matched. Both the snap test and hintLevel
    /// search only this list.
    /// </summary>
    public List<ItemScript> m_targetItemList = new List<ItemScript>();

    public int m_currentFinishNum = 0;

    public int m_currentLevelNeedFinishNum = 0;

    /// <summary>
    /// Cap on how many unmatched sketch pieces may be shown at once.
    /// </summary>
    public int m_currentLevelSkecthMaxNum = 0;

    /// <summary>
    /// Counts releases that did not end in a match. It is passed to OverGame when the level ends.
    /// </summary>
    int wrongNum = 0;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // No piece is picked up while a match waits for dragToTrue, which reads the stored pair.
        if (Input.GetMouseButtonDown(0) && m_currentDragFinish == null)
        {
            // The mask 1 << 10 means only colliders on layer 10 can be picked up.
            RaycastHit2D hit = Physics2D.Raycast(m_cam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 1000, 1 << 10);
            if (hit.collider != null)
            {
                m_currentDrag = hit.collider.gameObject.GetComponent<ItemScript>();
                if (m_currentDrag != null)
                {

                    if (VoiceContorller.Instence != null)
                    {
                        VoiceContorller.Instence.PlayClip_8();
                    }
                    m_currentDrag.creatCurrentEmoji(3);
                    m_currentDrag.playAnimator("picture_xuanzhong");
                }
                // Stores the grab point so the first drag frame moves the piece by the mouse
                // delta, not to the cursor.
                m_mousePos = m_cam.ScreenToWorldPoint(Input.mousePosition);
            }
        }
        if (Input.GetMouseButton(0))
        {
            Debug.DrawLine(m_cam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, Color.blue);
            if (m_currentDrag != null)
            {
                // The piece moves by the cursor's change since the last frame, which keeps the
                // grab offset.
                Vector3 addMoveV3 = (m_cam.ScreenToWorldPoint(Input.mousePosition) - m_mousePos);
                m_currentDrag.transform.position += (addMoveV3);
                m_mousePos = m_cam.ScreenToWorldPoint(Input.mousePosition);
                CastBoundray(addMoveV3);
            }
            if (m_currentDrag == null)
            {
                return;
            }
            for (int i = 0; i < m_targetItemList.Count; i++)
            {
                if (m_currentDrag.m_spriteId == m_targetItemList[i].m_spriteId)
                {
                    // A piece only snaps to a target with the same m_spriteId. The first such
                    // target within 0.2 world units wins.
                    if (Vector3.Distance(m_currentDrag.transform.position, m_targetItemList[i].transform.position) <= 0.2f)
                    {
                        m_currentDrag.transform.position = new Vector3(m_targetItemList[i].transform.position.x, m_targetItemList[i].transform.position.y, 0);
                        Debug.Log("拼上了");
                        m_currentDragTarget = m_targetItemList[i];
                        m_currentDragTarget.e_ItemState = E_itemState.e_finish;
                        m_currentDrag.setStarTxActive();
                        // m_id - 1 is used as an index into m_colorItemList, so this returns the
                        // dropped piece's slot to the free picture pool.
                        m_scenePictureItemNullIdList.Add(m_currentDrag.m_id - 1);
                        m_sceneSketchItemIdList.Add(m_currentDragTarget.m_id - 1);
                        // Removes one occurrence of the sprite id. caculateSketchId uses the
                        // remaining count to limit duplicates to two.
                        m_sceneHaveSketchIdList.Remove(m_currentDragTarget.m_spriteId);
                        m_targetItemList.Remove(m_currentDragTarget);

                        m_currentFinishNum++;
                        m_currentDrag.e_ItemState = E_itemState.e_finish;
                        m_currentDrag.creatCurrentEmoji(4);
                        m_currentDragFinish = m_currentDrag;

                        // The praise clip cycles with the running total: matches 1, 4, 7 play clip
                        // 5, matches 2, 5, 8 play clip 6, and matches 3, 6 play clip 7.
                        if (m_currentFinishNum % 3 == 1)
                        {
                            if (VoiceContorller.Instence != null){
                                VoiceContorller.Instence.PlayClip_5();
                            }
                            
                        }
                        else if (m_currentFinishNum % 3 == 2)
                        {
                            if (VoiceContorller.Instence != null){
                                VoiceContorller.Instence.PlayClip_6();
                            }
                        }
                        else
                        {
                            if (VoiceContorller.Instence != null){
                                VoiceContorller.Instence.PlayClip_7();
                            }
                        }

                        // The one-second delay lets the match effects play before the pair is
                        // hidden.
                        Invoke("dragToTrue", 1f);
                        m_currentDrag = null;

                        // m_currentDrag was just cleared, so this always returns. That ends the
                        // frame before the release branch can reset the finished piece.
                        if (m_currentDrag == null)
                        {
                            return;
                        }
                    }
                }

            }

        }
        if (Input.GetMouseButtonUp(0))
        {
            if (m_currentDrag == null)
            {
                return;
            }
            // A piece let go anywhere but a matching target goes back to its stored local position
            // and counts as a wrong try.
            if (m_currentDrag.e_ItemState != E_itemState.e_finish)
            {
                m_currentDrag.transform.localPosition =  m_currentDrag.m_defaultPst;
                  m_currentDrag.creatCurrentEmoji(5);
                 wrongNum++;
                 if (VoiceContorller.Instence != null){
                          VoiceContorller.Instence.PlayClip_12();
                     }
                     
            }
            m_currentDrag = null;
        }
    }

    void dragToTrue()
    {
        m_currentDragFinish.gameObject.SetActive(false);
        m_currentDragTarget.gameObject.SetActive(false);
        m_currentDragFinish = null;

        // The level ends once the total number of matches reaches the level's required count.
        // Otherwise another picture and more sketches are spawned.
        if (m_currentFinishNum >= m_currentLevelNeedFinishNum)
        {
            //结束
            Debug.Log("完成了一关");
            UI_ControllerGame.Instence.OverGame(wrongNum);
        }
        else
        {
            CreatSkelechAndColor_Start();
        }
    }




    //碰边检测 
    void CastBoundray(Vector3 addmoveV3)
    {
        UI_ControllerGame uiControlGame = UI_ControllerGame.Instence;
        // Clamping keeps the sprite's whole bounds inside the four edge transforms. For example,
        // with the right edge at x=5, extents.x=0.5 and the piece at x=4.8, xdis is 0.2, so the
        // piece is set to x=4.5. Per axis, only one side is corrected per call.
        float xdis = uiControlGame.m_rightTran.position.x - m_currentDrag.transform.position.x;
        if (xdis < m_currentDrag.m_slfeSpriteRenderer.bounds.extents.x)
        {

            m_currentDrag.transform.position = new Vector3(uiControlGame.m_rightTran.position.x - m_currentDrag.m_slfeSpriteRenderer.bounds.extents.x, m_currentDrag.transform.position.y, 0);
        }
        else
        {
            float leftdis = uiControlGame.m_leftTran.position.x - m_currentDrag.transform.position.x;
            if (leftdis > -m_currentDrag.m_slfeSpriteRenderer.bounds.extents.x)
            {
                m_currentDrag.transform.position = new Vector3(uiControlGame.m_leftTran.position.x + m_currentDrag.m_slfeSpriteRenderer.bounds.extents.x, m_currentDrag.transform.position.y, 0);
            }
        }

        float ydis = uiControlGame.m_topTran.position.y - m_currentDrag.transform.position.y;
        if (ydis < m_currentDrag.m_slfeSpriteRenderer.bounds.extents.y)
        {
            m_currentDrag.transform.position = new Vector3(m_currentDrag.transform.position.x, uiControlGame.m_topTran.position.y - m_currentDrag.m_slfeSpriteRenderer.bounds.extents.y, 0);
        }
        else
        {
            // botdis is negative when the piece is above the bottom edge. It must be at most minus
            // the half-height, or the piece is pushed up.
            float botdis = uiControlGame.m_bottomTran.position.y - m_currentDrag.transform.position.y;
            if (botdis > -m_currentDrag.m_slfeSpriteRenderer.bounds.extents.y)
            {
                m_currentDrag.transform.position = new Vector3(m_currentDrag.transform.position.x, uiControlGame.m_bottomTran.position.y + m_currentDrag.m_slfeSpriteRenderer.bounds.extents.y, 0);
            }
        }
    }

    //进场  创建操作物体 
    void CreatSkelechAndColor_Start(int picNum = 1, int sketchNum = 2, bool isDefault = false)
    {
        // Once every picture id in the level has been used, nothing more is spawned.
        if (m_currentLevelPictureIdList.Count <= 0)
        {
            return;
        }

        //存储当前选择的图片Id
        List<int> one_pictureIdList = new List<int>();
        List<int> one_sketchIdList = new List<int>();

        List<int> one_pictureItemNullId = new List<int>();
        for (int i = 0; i < picNum; i++)
        {
            int randomIndex = Random.Range(0, m_currentLevelPictureIdList.Count);
            // The level list is one-based, so subtracting 1 gives the index into the sprite lists.
            int spriteId = m_currentLevelPictureIdList[randomIndex] - 1;
            one_pictureIdList.Add(spriteId);
            m_currentLevelPictureIdList.Remove(spriteId + 1);

            // Each picture takes a random free colour slot from the pool that resetData fills with
            // 0 to 2 and matches refill.
            int randomItemId = Random.Range(0, m_scenePictureItemNullIdList.Count);
            int cItemId = m_scenePictureItemNullIdList[randomItemId];
            one_pictureItemNullId.Add(cItemId);
            m_scenePictureItemNullIdList.Remove(cItemId);
            m_colorItemList[cItemId].gameObject.SetActive(true);
            m_colorItemList[cItemId].init(m_showderSpriteLists[spriteId], m_colorSpriteLists[spriteId], spriteId, true, new List<int>());

            // The picture's own sketch is queued first, unless one is already on screen, so the
            // first new sketch can be matched.
            if (!m_sceneHaveSketchIdList.Contains(spriteId))
            {
                one_sketchIdList.Add(spriteId);
            }

        }
        //除目标图片的素材

        List<int> one_sketchItemIdList = new List<int>();
        // Caps the new sketches so the number on screen never passes the level maximum. For
        // example, with a maximum of 4 and 3 targets shown, sketchNum drops from 2 to 1.
        if (m_targetItemList.Count + sketchNum > m_currentLevelSkecthMaxNum)
        {
            sketchNum = m_currentLevelSkecthMaxNum - m_targetItemList.Count;
        }
        for (int js = 0; js < sketchNum; js++)
        {
            int randomIndex = Random.Range(0, m_sceneSketchItemIdList.Count);
            int sketchItemId = m_sceneSketchItemIdList[randomIndex];
            one_sketchItemIdList.Add(sketchItemId);

            int sketchId = 0;
            // Once the queued matching sketches run out, extra sketches are decoys chosen by
            // caculateSketchId.
            if (js >= one_sketchIdList.Count)
            {
                int randomIndexSket = caculateSketchId(one_pictureIdList);
                sketchId = m_currentLevelSketchIdList[randomIndexSket] - 1;
                one_sketchIdList.Add(sketchId);
            }
            sketchId = one_sketchIdList[js];

            m_skelechItemList[sketchItemId].gameObject.SetActive(true);
            m_skelechItemList[sketchItemId].init(m_skelechSpriteLists[sketchId], m_colorSpriteLists[sketchId], sketchId, false, new List<int>());
            m_targetItemList.Add(m_skelechItemList[sketchItemId]);

            m_sceneHaveSketchIdList.Add(sketchId);
            m_sceneSketchItemIdList.Remove(sketchItemId);

        }


    }

    /// <summary>
    /// Returns an index into m_currentLevelSketchIdList, not a sprite id. It first draws from the
    /// lower half of the list. If that entry equals one of the new pictures, it redraws from after
    /// that index to the end. For example, with 6 entries and a hit at index 1, it redraws from
    /// indices 2 to 5. If the chosen sketch already appears twice on screen, it recurses and draws
    /// again.
    /// </summary>
    int caculateSketchId(List<int> pictureIdList)
    {
        int randomIndexSket = Random.Range(0, m_currentLevelSketchIdList.Count / 2);
        int sketchId = m_currentLevelSketchIdList[randomIndexSket] - 1;
        if (pictureIdList.Contains(sketchId))
        {
            randomIndexSket = Random.Range(randomIndexSket + 1, m_currentLevelSketchIdList.Count);
        }
        sketchId = m_currentLevelSketchIdList[randomIndexSket] - 1;
        int haveNum = 0;
        for (int i = 0; i < m_sceneHaveSketchIdList.Count; i++)
        {
            if (m_sceneHaveSketchIdList[i] == sketchId)
            {
                haveNum++;
            }
        }
        if (haveNum >= 2)
        {
            randomIndexSket = caculateSketchId(pictureIdList);
        }
        return randomIndexSket;
    }

    //加载当前关卡数据
    public void loadCurrentLvelData(Level_DataPro levelDataPro)
    {
        // The sprite lists are shared with UI_Common, and entries are looked up by the zero-based
        // sprite id.
        m_colorSpriteLists = UI_Common.Instence.m_pictureSpriteLists;
        m_skelechSpriteLists = UI_Common.Instence.m_skelechSpriteLists;
        m_showderSpriteLists = UI_Common.Instence.m_shaderSpriteLists;
        m_currentFinishNum = 0;
        wrongNum = 0;
        m_currentLevelNeedFinishNum = levelDataPro.att_picture_FinishNum;
        // The picture ids are copied one by one because the spawner removes entries as it uses
        // them. The sketch list is assigned by reference and is only read.
        m_currentLevelPictureIdList.Clear();
        for (int i = 0; i < levelDataPro.att_picture_IdList.Count; i++)
        {
            m_currentLevelPictureIdList.Add(levelDataPro.att_picture_IdList[i]);
        }

        m_currentLevelSketchIdList = levelDataPro.att_sketch_IdList;
        resetData();
    }
    //恢复数据
    void resetData()
    {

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

        // The slot pools have fixed sizes of eight sketch slots (indices 0 to 7) and three picture
        // slots (0 to 2). They are indexes into m_skelechItemList and m_colorItemList.
        for (int i = 0; i < 8; i++)
        {
            m_sceneSketchItemIdList.Add(i);
        }
        for (int i = 0; i < 3; i++)
        {
            m_scenePictureItemNullIdList.Add(i);
        }
        m_sceneHaveSketchIdList.Clear();
        m_targetItemList.Clear();
    }
    //提示功能
    public void hintLevel()
    {
        // -2 marks that no picture has been chosen yet. The first active picture found sets the id
        // and stops further picks.
        int hintSpriteId = -2;
        // With integer arguments, Random.Range excludes the upper bound, so this is 0 or 1 and
        // picks which end of the list to scan from.
        int randomIndex = Random.Range(0, 2);
        if (randomIndex == 0)
        {
            for (int i = 0; i < m_colorItemList.Count; i++)
            {
                if (hintSpriteId < 0)
                {
                    if (m_colorItemList[i].gameObject.activeSelf)
                    {
                        hintSpriteId = m_colorItemList[i].m_spriteId;
                        Debug.Log(hintSpriteId + "///");
                        m_colorItemList[i].playAnimator("HintFlash");
                    }
                }

            }
        }else{
            for (int i = m_colorItemList.Count - 1; i >= 0; i--)
            {
                if (hintSpriteId < 0)
                {
                    if (m_colorItemList[i].gameObject.activeSelf)
                    {
                        hintSpriteId = m_colorItemList[i].m_spriteId;
                        Debug.Log(hintSpriteId);
                        m_colorItemList[i].playAnimator("HintFlash");
                    }
                }
            }
        }

        // Flashes only the first unmatched sketch with the hinted sprite id. If no picture is
        // active, the id stays at -2.
        for (int i = 0; i < m_targetItemList.Count; i++)
        {
            if (m_targetItemList[i].m_spriteId == hintSpriteId)
            {
                m_targetItemList[i].playAnimator("HintFlash");

                return;
            }

        }

    }

}
