/*
 * Drags a chain of segments behind each other. Each frame, a segment that has a previous link is
 * pulled onto the line toward that link, held m_fDistance away from it, and rotated by the angle
 * of that offset. Appear-end and go-out calls are sent up to the parent.
 */
using UnityEngine;

public class enemy_parts_body : MonoBehaviour {
	//---------------------------------------------
	//Edit Member
	public enemy_parts_body m_Prev;		//앞쪽을 따라감
	public enemy_parts_body m_Next;
	public float m_fDistance;			//이전 파츠로부터의 거리
	public bool m_bCheck;

	//---------------------------------------------
	//Member
	Vector3 m_vecDir1;
	Vector3 m_vecDir2;
	Vector3 m_vecDestPos;
	Transform m_Transform;

	//---------------------------------------------
	//Function
	void Start()
	{
		m_Transform = this.transform;
	}

	void Update()
	{
		if(m_Prev != null)
		{
			m_vecDir1 = (m_Transform.position - m_Prev.m_Transform.position);
			// Example: previous link at (0,0), this segment at (0,3) and m_fDistance 1 put the
			// destination at (0,1), so a lagging segment closes the gap in one frame.
			m_vecDestPos = m_Prev.m_Transform.position + (m_vecDir1.normalized * m_fDistance);
			m_vecDir2 = m_vecDestPos - m_Prev.m_Transform.position;

			float angle = CUtil.Angle(m_vecDir2);

			m_Transform.position = m_vecDestPos;
			m_Transform.rotation = Quaternion.Euler(0,0,-angle);
		}
	}

	public void AppearEnd()
	{
		m_Transform.parent.SendMessage("AppearEnd");
	}
	public void GoOut()
	{
		m_Transform.parent.SendMessage("GoOut");
	}
}
