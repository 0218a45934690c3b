/*
 * Moves this object each frame along the axis that the linked PlayCtrl selects, at its normal or
 * slow speed, scaled by frame time and m_plu. Nothing moves while PlayCtrl reports that movement
 * is stopped.
 */
using UnityEngine;


public class gameControllerMove : MonoBehaviour
{
    public PlayCtrl m_PlayCtrl;

    private float m_currentMoveSpeed;

    /// <summary>
    /// Multiplies each step, and a value of -1 reverses the direction. For example, speed 2 at 60
    /// fps moves the object about 0.033 units per frame.
    /// </summary>
    public int m_plu = 1;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        ctrlMove();
    }

    private void ctrlMove()
    {
        if (!m_PlayCtrl.m_isSlowMoveSpeed)
        {
            m_currentMoveSpeed = m_PlayCtrl.m_moveSpeed;
        }
        else
        {
            m_currentMoveSpeed = m_PlayCtrl.m_slowSpeed;
        }

        // The speed is picked before this check, so m_currentMoveSpeed keeps following the slow
        // mode even while movement is stopped.
        if (m_PlayCtrl.m_isStopMove)
            return;

        // Any other E_moveDirType value leaves the object where it is.
        if (m_PlayCtrl.e_MoveDirType == E_moveDirType.e_upAndDown)
        {
            this.transform.localPosition += Vector3.up * Time.deltaTime * m_currentMoveSpeed * m_plu;
        }
        else if (m_PlayCtrl.e_MoveDirType == E_moveDirType.e_leftAndRight)
        {
            this.transform.localPosition += Vector3.right * Time.deltaTime * m_currentMoveSpeed * m_plu;
        }
    }
}
