/*
 * While m_move is set, each frame moves m_moveTrans toward m_targetTrans and deactivates the
 * object once it comes within 0.2 units; setAnimatorActive turns movement on and disables the
 * animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TimeTx : MonoBehaviour
{
    public Animator m_selfAnimator;
    public Transform m_targetTrans;
    public Transform m_moveTrans;

    bool m_move = true;
    private void OnEnable()
    {
      
    }
    void Start()
    {

    }
    void Update()
    {
        if (m_move)
        {
            // The factor is a share of the remaining gap: at 60 fps, 8 * deltaTime is about 0.13,
            // so each frame closes about 13% of it.
            m_moveTrans.position = Vector3.Lerp(m_moveTrans.position, m_targetTrans.position, 8 * Time.deltaTime);
            if (Vector3.Distance(m_moveTrans.position, m_targetTrans.position) < 0.2f)
            {

                gameObject.SetActive(false);
            }
        }

    }
    public void playAnimator()
    {
       
    }
    void setAnimatorActive()
    {
        m_move = true;
        m_selfAnimator.enabled = false;
    }

}
