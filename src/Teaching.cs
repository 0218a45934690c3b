/*
 * Runs a tutorial as a state machine: startTeaching("Animal1") shows a finger animation, and each
 * completeTeaching call moves through drag, mask, arrow and end. While the mask is shown, Update
 * runs for m_fx_time seconds, moving a highlight hole inward from 20 units outside the target's
 * corners to its edges, then advances the state itself. The hole is described to the mask panel's
 * material by a center and a radius taken from the four corners. Touch input on UI_ControllerGame
 * is turned off during the finger and mask phases and back on afterwards, and the final step calls
 * PlayCtrl on the current game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Teaching : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by the first instance; later instances log an error and change nothing.
    /// </summary>
    public static Teaching Instance = null;

    public Animator     m_animator;
    public RectTransform m_finger_panel;
    public RectTransform m_mask_panel;
    public RectTransform m_arrow_panel;

    ETeachingState m_state;
    public ETeachingState att_state{
        get{
            return m_state;
        }
    }

    public Image target;//选择目标。默认为image。根据项目不同可以改为按钮等其他类型控件
    public Canvas canvas;//目标控件父类UI
    /// <summary>
    /// Seconds left in the mask animation; Update only animates while this is above zero.
    /// </summary>
    float    m_cur_time;
    float    m_speed;
    float    m_fx_time = 1f;
    /// <summary>
    /// Distance the highlight corners sit outside the target; it falls to zero during the
    /// animation.
    /// </summary>
    float    m_dis = 20f;
    /// <summary>
    /// World corners of the target in GetWorldCorners order: bottom-left, top-left, top-right,
    /// bottom-right.
    /// </summary>
    Vector3[] m_corners = new Vector3[4];

    void Awake()
    {
        if (Instance != null)
        {
            Debug.LogError("Teaching Instance != null");
            return;
        }

        Instance = this;

        m_finger_panel.gameObject.SetActive(false);
        m_mask_panel.gameObject.SetActive(false);
        m_arrow_panel.gameObject.SetActive(false);

        m_state = ETeachingState.e_idle;

        initMask();
    }

	void Start () 
    {
	
	}
	
	void Update () 
    {
        // Only the mask phase animates; all other states move forward through completeTeaching
        // calls.
        if (m_state == ETeachingState.e_mask && m_cur_time > 0)
        {
            m_dis = m_dis - m_speed * Time.deltaTime;
            if (m_dis < 0)
            {
                m_dis = 0;
            }

            Vector3[] new_corners = new Vector3[4];
            for (int i = 0; i < m_corners.Length; i++)
            {
                // Each corner is pushed out from the target's center along its own diagonal, so
                // the hole keeps the target's shape as it shrinks.
                Vector3 v = (m_corners[i] - target.transform.position).normalized;
                new_corners[i] = m_corners[i] + v * m_dis;
            }
            setMaskMaterial(new_corners);

            // When the timer runs out, completeTeaching moves the state from mask to arrow.
            m_cur_time -= Time.deltaTime;
            if (m_cur_time <= 0)
            {
                m_cur_time = 0;
                completeTeaching();
            }
        }
	}


    //世界坐标转UI
    Vector2 WorldToCanvasPos(Canvas canvas, Vector3 world)
    {
        Vector2 pos = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, world, canvas.GetComponent<Camera>(), out pos);
        return pos;
    }
    /// <summary>
    /// The corners array is overwritten with the canvas corners after it is read, so both callers
    /// pass a fresh array rather than m_corners.
    /// </summary>
    void setMaskMaterial(Vector3[] corners)
    {
        // The radius is half the distance from corner 0 to corner 2, which is half the diagonal
        // measured in canvas space.
        float slider = Vector2.Distance(WorldToCanvasPos(canvas, corners[0]), WorldToCanvasPos(canvas, corners[2])) / 2;

        Material mat;
        // The center's x uses the bottom-left to bottom-right span and its y the bottom-left to
        // top-left span.
        float centerX = corners[0].x + (corners[3].x - corners[0].x) / 2;
        float centerY = corners[0].y + (corners[1].y - corners[0].y) / 2;

        Vector3 pos = new Vector3(centerX, centerY, 0);
        Vector2 outPoints = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, pos, canvas.GetComponent<Camera>(), out outPoints);
        pos = new Vector4(outPoints.x, outPoints.y, 0, 0);

        mat = m_mask_panel.GetComponent<Image>().material;
        mat.SetVector("_Center", pos);

        (canvas.transform as RectTransform).GetWorldCorners(corners);
        mat.SetFloat("_Silder", slider);
    }
    void initMask()
    {
        // With no target or canvas the material is left unchanged and m_corners stays all zeros.
        if (target == null || canvas == null)
        {
            return;
        }

        // The corners are captured only here, and Update reuses them, so initMask must run again
        // if the target moves.
        target.rectTransform.GetWorldCorners(m_corners);

        Vector3[] new_corners = new Vector3[4];
        for (int i = 0; i < m_corners.Length; i++)
        {
            Vector3 v = (m_corners[i] - target.transform.position).normalized;
            new_corners[i] = m_corners[i] + v * m_dis;
        }

        setMaskMaterial(new_corners);
    }
    public void startTeaching(string name)
    {
        // Only "Animal1" starts a tutorial; any other name leaves the state as it is.
        switch (name)
        {
            case "Animal1":
                m_state = ETeachingState.e_finger;
                m_finger_panel.gameObject.SetActive(true);
                if (m_animator != null)
                {
                    m_animator.Play("shou");
                }
                //******游戏没有开始之前屏蔽界面触摸
                UI_ControllerGame.Instence.att_isStartPlayGame = false;
                break;
            default:
                break;
        }

    }
    //出投影
    public void completeTeaching()
    {
        switch (m_state)
        {
            case ETeachingState.e_finger:
                m_state = ETeachingState.e_drag;
                m_finger_panel.gameObject.SetActive(false);
                if (m_animator != null)
                {
                    m_animator.Play("Idle");
                }
                UI_ControllerGame.Instence.att_isStartPlayGame = true;
                break;
            case ETeachingState.e_drag:
                // m_dis is reset before m_speed is computed, so the speed is 20 / 1 = 20 units per
                // second and the hole closes in one second.
                m_dis = 20f;
                initMask();
                m_state = ETeachingState.e_mask;
                m_mask_panel.gameObject.SetActive(true);
                if (m_animator != null)
                {
                    m_animator.Play("Idle");
                }
                m_cur_time = m_fx_time;
                m_speed = m_dis / m_fx_time;
                //******游戏没有开始之前屏蔽界面触摸
                UI_ControllerGame.Instence.att_isStartPlayGame = false;
                break;
            case ETeachingState.e_mask:
                // Reached either when the Update timer ends or from a mask click that cuts the
                // animation short, which stops Update from animating.
                m_state = ETeachingState.e_arrow;
                m_arrow_panel.gameObject.SetActive(true);
                if (m_animator != null)
                {
                    m_animator.Play("jiantou");
                }


                break;
            case ETeachingState.e_arrow:
                // e_end has no case below, so further calls do nothing.
                m_state = ETeachingState.e_end;
                m_mask_panel.gameObject.SetActive(false);
                m_arrow_panel.gameObject.SetActive(false);
                if (m_animator != null)
                {
                    m_animator.Play("Idle");
                }
                UI_ControllerGame.Instence.att_isStartPlayGame = true;
                //游戏结束片尾再次刷新
                PlayCtrl playCtrl = UI_ControllerGame.Instence.att_currentGameCtrlObj.GetComponent<PlayCtrl>();
                playCtrl.jiesuan();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Each click moves the tutorial forward one state in the same way as completeTeaching.
    /// </summary>
    public void onClickMaskBtn()
    {
        completeTeaching();
    }
}
