/*
 * On a 2D trigger with an object named "item" that carries an ItemScript, either reverses that
 * item's motion or sends it back to a start point. The choice depends on the move type of the
 * assigned PlayCtrl. m_playCtrl and m_startPoint are hidden in the Inspector, so they must be set
 * from code before any trigger fires.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 摧毁冰块的触发
/// </summary>
public class destoryItem : MonoBehaviour
{
    [HideInInspector]
    public bool m_isStartPoint;

    [HideInInspector]
    public Transform m_startPoint;

    [HideInInspector]
    public PlayCtrl m_playCtrl;

    private BoxCollider2D m_BoxCollider2D;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "item")
        {
            ItemScript t_item = collision.GetComponent<ItemScript>();

            if(t_item != null)
            {
                if (m_playCtrl.e_MoveType == E_moveType.e_toAndFro)
                {
                    if (t_item.m_pansentGameCtrl != null)
                    {
                        // Flipping the sign of m_plu, for example from 1 to -1, reverses it on
                        // every hit.
                        t_item.m_pansentGameCtrl.m_plu *= -1; 
                    }
                }
                else
                {
                    // In any other move type, the item is placed at the start point's world
                    // position.
                    collision.transform.position = m_startPoint.position;
                }
            }
            else
            {
            }

        }
    }
}
