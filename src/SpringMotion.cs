/*
 * Moves an object to a target in x and y, overshoots, and swings back and forth around the target
 * with each swing shorter, then snaps onto it. init aims the object and switches to the place
 * state. Update moves it each frame. When placing ends, initShaking starts the swings, and
 * updateShaking recomputes their direction and duration at every turn. z is never changed.
 */
using UnityEngine;

public class SpringMotion : MonoBehaviour {

	EMotionState m_state = EMotionState.e_null;

	Vector3 m_target_pos = Vector3.zero;
	float m_place_speed = 0;
	float m_place_time = 0;

	//回弹
	Vector3 m_place_dir = Vector3.zero;
	float m_shaking_dis = 0;
	float m_shaking_speed = 0;
	float m_shaking_time = 0;
	Vector3 m_shaking_dir = Vector3.zero;

	//回弹衰减
	float m_shakingdis_at = 0;
	float m_shakingspeed_at = 0;
	bool  m_shaking_end = false;

	/// <summary>
	/// Reuses an existing component, so calling init again restarts the motion instead of stacking
	/// two.
	/// </summary>
	static public SpringMotion addSpringMotion( GameObject go )
	{
		SpringMotion sm = go.GetComponent<SpringMotion>();
		if (sm == null)
		{
			sm = go.AddComponent<SpringMotion>();
		}
		return sm;
	}

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		//移动到目标
		switch(m_state)
		{
		case EMotionState.e_place:
			if (m_place_time > 0 )
			{
				gameObject.transform.position += m_place_dir * m_place_speed* Time.deltaTime;
				m_place_time -=Time.deltaTime;
				if (m_place_time <= 0)
				{
					//锁定目标
					Vector3 pos = new Vector3(m_target_pos.x,m_target_pos.y,gameObject.transform.position.z );
					// The place leg overshoots by half the shake distance, so the first swing
					// starts beyond the target.
					Vector3 curTarget = pos + m_place_dir * m_shaking_dis/2.0f;
					gameObject.transform.position = new Vector3( curTarget.x , curTarget.y, gameObject.transform.position.z );

					m_place_time=0;
					m_place_dir=Vector3.zero;
					initShaking();
				}
			}
			break;
		case EMotionState.e_shaking:
			if (m_shaking_time > 0 )
			{
				gameObject.transform.position += m_shaking_dir * m_shaking_speed* Time.deltaTime;
				m_shaking_time -=Time.deltaTime;
				if (m_shaking_time <= 0)
				{
					if ( m_shaking_end == true )
					{
						//锁定目标
						gameObject.transform.position = new Vector3( m_target_pos.x , m_target_pos.y , gameObject.transform.position.z );
						m_state = EMotionState.e_null;
					}
					else
					{
						Vector3 pos = new Vector3(m_target_pos.x,m_target_pos.y,gameObject.transform.position.z );
						Vector3 curTarget = pos + m_shaking_dir * m_shaking_dis/2.0f;
						gameObject.transform.position = new Vector3( curTarget.x , curTarget.y, gameObject.transform.position.z );

						m_shaking_time=0;
						m_shaking_dir=Vector3.zero;

						//减少限制速度
						m_shaking_dis -= m_shakingdis_at;
						// Example: with dis 2 and disat 0.5, the swings turn at offsets 1, 0.75
						// and 0.5. When dis falls to 0.5, equal to the current offset, the last
						// leg ends on the target.
						float realDis = (new Vector3(m_target_pos.x,m_target_pos.y,gameObject.transform.position.z ) - gameObject.transform.position).magnitude;
						if ( m_shaking_dis <= realDis )
						{
							m_shaking_end = true;
							m_shaking_dis=realDis;
						}
						// Speed drops only while the result stays positive, so a large speedat
						// leaves the speed unchanged instead of stopping the swing.
						float speedLen = m_shaking_speed - m_shakingspeed_at ;
						if ( speedLen > 0 )
						{
							m_shaking_speed = speedLen;
						}
							updateShaking();
					}
				}
			}
			break;
		}
	}

	void initShaking()
	{
		m_state = EMotionState.e_shaking;
		m_shaking_end = false;
		updateShaking();
	}

	void updateShaking()
	{
		m_shaking_dir = new Vector3(m_target_pos.x,m_target_pos.y,gameObject.transform.position.z ) - gameObject.transform.position;
		// Duration is distance over speed. The swing covers m_shaking_dis and starts half of it
		// beyond the target.
		m_shaking_time = m_shaking_dis / m_shaking_speed;
		m_shaking_dir.Normalize();
	}

	public void init(Vector3 target , float speed , float dis , float disat , float speedat)
	{
		m_state = EMotionState.e_place;
		m_target_pos=target;
		m_place_speed=speed;
		m_place_time = 0;
		m_place_dir = Vector3.zero;
		m_shaking_dis = dis;
		m_shaking_speed = speed;
		m_shaking_time = 0;
		m_shaking_dir = Vector3.zero;
		m_shakingdis_at = disat;
		m_shakingspeed_at = speedat;
		m_shaking_end = false;

		m_place_dir = (new Vector3(target.x,target.y,gameObject.transform.position.z ) - gameObject.transform.position);
		// Example: distance 10, dis 2 and speed 5 give (10 + 1) / 5 = 2.2 seconds. The place speed
		// also becomes the first swing speed.
		m_place_time = (m_place_dir.magnitude + m_shaking_dis /2.0f)/m_place_speed;
		m_place_dir.Normalize();
	}
}
