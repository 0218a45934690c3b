/// <summary>
/// 回弹效果
/// </summary>
using UnityEngine;

public class MotionTest : MonoBehaviour {

	public GameObject m_go = null;
	public Vector3 m_begin = Vector3.zero;
	public Vector3 m_target = Vector3.zero;

	public float m_place_speed;
	public float m_shaking_dis;
	public float m_at_dis;
	public float m_at_speed;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void onClickTest()
	{
		// Resets to the start position before each test so the spring motion always begins from
		// the same place.
		m_go.transform.position = m_begin;
		SpringMotion sm = SpringMotion.addSpringMotion( m_go );
		sm.init( m_target , m_place_speed , m_shaking_dis, m_at_dis , m_at_speed );
	}
}
