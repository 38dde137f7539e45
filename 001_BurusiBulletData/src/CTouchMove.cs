/*
 * Drags this object with the first touch. Each frame, the finger's screen movement since the last
 * frame is scaled to world units, added to the position, and clamped to a fixed box at z = -5. A
 * new finger, a began, ended or canceled phase, or the reset flag only re-anchors the touch point,
 * without moving the object.
 */
using UnityEngine;

public class CTouchMove : MonoBehaviour
{

	/// <summary>
	/// Read at Start; a later screen size change is not picked up.
	/// </summary>
	int screenWidth;
	int screenHeight;

	Vector3 destPos = Vector2.zero;

	Vector2 m_TouchPos = Vector2.zero;

	bool m_bTouchReset;
	int m_nCurrentFingerID;

	Transform m_Transform;

	// Use this for initialization
	void Start () {
	
		m_Transform = transform;
		m_bTouchReset = true;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}
	
	// Update is called once per frame
	void Update () {

		MovePosition();
	}

	void MovePosition()
	{
		// タッチされているとき.
		if (Input.touchCount > 0)
		{
			// 初操作時か、離したか、タッチアウトした時か、フラグがセットされた時に、タッチ位置を更新.
			if ( ( Input.touches[ 0 ].fingerId != m_nCurrentFingerID ) || 
				( Input.touches[ 0 ].phase == TouchPhase.Began ) || 
				( Input.touches[ 0 ].phase == TouchPhase.Canceled ) || 
				( Input.touches[ 0 ].phase == TouchPhase.Ended ) || m_bTouchReset )
			{
				m_TouchPos = Input.touches[ 0 ].position;
				m_nCurrentFingerID = Input.touches[ 0 ].fingerId;
				m_bTouchReset = false;
			}
			else
			{
				destPos = ( Input.touches[ 0 ].position - m_TouchPos );

				// On a 640-wide screen a 10-pixel move gives 10 * 0.01 * 1.05 = 0.105 units.
				destPos.x = Mathf.Clamp( m_Transform.position.x + destPos.x * ( 6.4f / screenWidth  ) * 1.05f, -3f, 3f );
				destPos.y = Mathf.Clamp( m_Transform.position.y + destPos.y * ( 7.1f / screenHeight ) * 1.2f, -5.6f, 1.5f);
				destPos.z = -5.0f;

				m_Transform.position = destPos;

				m_TouchPos = Input.touches[ 0 ].position;
			}
		}
	}
}
