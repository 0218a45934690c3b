/*
 * Moves four edge objects onto corner marker positions, then lets other objects keep their
 * distance to an edge after that move. Awake records each edge's original coordinate, and
 * setTheBorder then shifts the edges. setPosition, called from AnchorSp.Start, reapplies an
 * object's offset from the recorded coordinate to the moved edge. Awake has to run before any
 * setPosition call, because the recorded bounds start at zero.
 */
using UnityEngine;

public class AnchorSpManager : MonoBehaviour {

	public static AnchorSpManager Instance = null;

	public GameObject m_point_lt = null;
	public GameObject m_point_rt = null;
	public GameObject m_point_lb = null;
	public GameObject m_point_rb = null;

	public GameObject m_left = null;
	public GameObject m_right = null;
	public GameObject m_top = null;
	public GameObject m_bottom = null;

	//左右最低和最大位置
	float m_min_x = 0;
	float m_max_x = 0;
	float m_min_y = 0;
	float m_max_y = 0;

	// Use this for initialization
	void Awake () 
	{
		// A second instance logs an error and stops here, so the first one keeps its bounds and
		// the edges are not moved twice.
		if (Instance != null)
		{
			Debug.LogError("AnchorSpManager Instance != null");
			return;
		}
		Instance = this;

		// These have to be read before setTheBorder, which overwrites the edge positions they come
		// from.
		m_min_x = m_left.transform.position.x;
		m_max_x = m_right.transform.position.x;
		m_min_y = m_bottom.transform.position.y;
		m_max_y = m_top.transform.position.y;

		setTheBorder();
	}
	
	void setTheBorder()
	{
		// Only the x of the left and right edges and the y of the top and bottom edges change. The
		// top edge takes its y from the top-left marker.
		m_left.transform.position = new Vector3(m_point_lt.transform.position.x ,m_left.transform.position.y , m_left.transform.position.z);
		m_right.transform.position = new Vector3(m_point_rt.transform.position.x ,m_right.transform.position.y , m_right.transform.position.z);
		m_top.transform.position = new Vector3(m_top.transform.position.x ,m_point_lt.transform.position.y , m_top.transform.position.z);
		m_bottom.transform.position = new Vector3(m_bottom.transform.position.x ,m_point_lb.transform.position.y , m_bottom.transform.position.z);
	}

	public void setPosition( GameObject sp , EMyAnchorSpType type )
	{
		switch(type)
		{
		case EMyAnchorSpType.e_left:
		{
			Vector3 madeMinPos = new Vector3(m_min_x,sp.transform.position.y,sp.transform.position.z);
			// Example: the left edge was at x -5 and the sprite at x -4, so the offset is 1. With
			// the edge moved to -7, the sprite lands at -6. y and z stay as they were.
			Vector3 originOffset = sp.transform.position - madeMinPos;
			Vector3 resultPos =  new Vector3(m_left.transform.position.x,sp.transform.position.y,sp.transform.position.z) + originOffset;
			sp.transform.position = resultPos;
		}
			break;
		case EMyAnchorSpType.e_right:
		{
			Vector3 madeMaxPos = new Vector3(m_max_x,sp.transform.position.y,sp.transform.position.z);
			Vector3 originOffset = sp.transform.position - madeMaxPos;
			Vector3 resultPos =  new Vector3(m_right.transform.position.x,sp.transform.position.y,sp.transform.position.z) + originOffset;
			sp.transform.position = resultPos;
		}
			break;
		case EMyAnchorSpType.e_top:
		{
			Vector3 madeMaxPos = new Vector3(sp.transform.position.x,m_max_y,sp.transform.position.z);
			Vector3 originOffset = sp.transform.position - madeMaxPos;
			Vector3 resultPos =  new Vector3(sp.transform.position.x,m_top.transform.position.y,sp.transform.position.z) + originOffset;
			sp.transform.position = resultPos;
		}
			break;
		case EMyAnchorSpType.e_bottom:
		{
			Vector3 madeMinPos = new Vector3(sp.transform.position.x,m_min_y,sp.transform.position.z);
			Vector3 originOffset = sp.transform.position - madeMinPos;
			Vector3 resultPos =  new Vector3(sp.transform.position.x,m_bottom.transform.position.y,sp.transform.position.z) + originOffset;
			sp.transform.position = resultPos;
		}
			break;
		}
	}
}
