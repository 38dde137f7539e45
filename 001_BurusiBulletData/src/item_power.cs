/*
 * A floating item. On start it turns its incoming type into a bomb, laser, shot or max item, picks
 * a random drift, and wanders near the camera until it leaves the play area or is picked up. While
 * it drifts, its animation swaps laser and shot every second cycle. Ani is the pickup path: it
 * freezes the item, shows the effect and a caption, and destroys the object when the caption ends.
 */
using UnityEngine;

public class item_power : MonoBehaviour {
	//-------------------------------------
	//Edit Member
	public GameObject m_EffectObject;
	public tk2dSpriteAnimator m_ItemObject;
	public tk2dSpriteAnimator m_Plate;
	public tk2dSpriteAnimator m_Text;
	public Texture2D[] m_EffectTexture;
	public tk2dSpriteAnimator m_Change;
	public Camera m_GameCamera;
	/// <summary>
	/// After Start, 0 is bomb, 1 is laser, 2 is shot and 3 is max; the value picks the clip, the
	/// effect texture and the pickup caption.
	/// </summary>
	public int m_nType;

	//타입이 3번일경우 만든 아이템임
	//-------------------------------------
	//Member
	Transform m_Transform;
	public Renderer m_Effect;

	bool m_bMove;
	Vector3 m_vecPos = new Vector3();
	float m_nDirY = 1.0f;
	float m_nDirX = 1.0f;
	float m_fSinTime;				//10초 정한 시간이 되면 무지성 아무대나 움직임 ㅇㅅㅇ

	int m_nAniCount;	//0일땐 증가시키면서 2로 강제점프

	//-------------------------------------
	//Function

	void Start()
	{
		m_nAniCount = 0;
		m_bMove = true;
		m_Transform = this.transform;
		// Incoming 0 becomes 1 or 2, incoming 1 becomes 0, and 2 and 3 are left as they are.
		if(m_nType != 3)
		{
			//무기 (레이저 혹은 샷건)
			if(m_nType == 0)
			{
				// Random.Range with int arguments excludes the upper bound, so this yields 1 or 2.
				m_nType = Random.Range(0,2) + 1;
			}
			//폭탄
			else if(m_nType == 1)
			{
				m_nType = 0;

			}
		}
		m_GameCamera = CGameSystem.Instance.m_MainCamera;
		m_Effect.sortingLayerName = "Bullet";

		m_Change.gameObject.SetActive(false);

		//이동값 미리 설정
		//왼쪽 혹은 오른쪽
		if(Random.Range(0,2) == 0)
		{


			m_nDirX = Random.Range(0.5f,1.2f);
		}
		else
		{

		
			m_nDirX = -1.0f * Random.Range(0.5f,1.2f);
		}
		//아래 혹은 위
		if(Random.Range(0,2)== 0)
		{

			m_nDirY = Random.Range(0.5f,1.2f);
		}
		else
		{
			m_nDirY = -Random.Range(0.5f,1.2f);
		}

		switch(m_nType)
		{
			//폭탄
		case 0:
			m_ItemObject.Play("Bomb");
			m_Effect.material.mainTexture = m_EffectTexture[0];
			break;
			//파워
		case 1:
			m_ItemObject.Play("Laser");
			m_Effect.material.mainTexture = m_EffectTexture[1];
			break;
			//샷건
		case 2:
			m_ItemObject.Play("Shot");
			m_Effect.material.mainTexture = m_EffectTexture[2];
			break;
			//맥스파워
		case 3:

			m_ItemObject.Play("Max");
			m_Effect.material.mainTexture = m_EffectTexture[3];
			break;
		}



		// This is a two-step cycle. The first completion only replays the current clip. The second
		// shows the change overlay, swaps laser and shot (bomb and max keep their clip) and resets
		// the count.
		m_ItemObject.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
		{
			if(m_nAniCount == 0)
			{
				m_nAniCount ++;
				
				m_ItemObject.Play();
			}
			else
			{
				m_Change.gameObject.SetActive(true);
				
				m_Change.Play();
				
				// The overlay hides itself once its own animation finishes.
				m_Change.AnimationCompleted = delegate(tk2dSpriteAnimator c, tk2dSpriteAnimationClip d) 
				{
					m_Change.gameObject.SetActive(false);
				};
				
				
				switch(m_nType)
				{
					//폭탄
				case 0:
					m_ItemObject.Play("Bomb");
					m_Effect.material.mainTexture = m_EffectTexture[0];
					m_nType = 0;
					break;
					//파워
				case 1:
					m_ItemObject.Play("Shot");
					m_Effect.material.mainTexture = m_EffectTexture[2];
					m_nType = 2;
					break;
					//샷건
				case 2:
					m_ItemObject.Play("Laser");
					m_Effect.material.mainTexture = m_EffectTexture[1];
					m_nType = 1;
					break;
					//맥스파워
				case 3:
					m_ItemObject.Play("Max");
					m_Effect.material.mainTexture = m_EffectTexture[3];
					m_nType = 3;
					break;
				}
				
				m_nAniCount = 0;
			}

		}; 
	}

	void Update()
	{
		if(m_bMove)
		{
			Move();
		}
	}

	void Move()
	{
		//10초가 되면 임의의 위치로 헤매인다(탐험)
		m_fSinTime += Time.deltaTime;

		m_vecPos = m_Transform.position;
		 
		m_vecPos.y += Time.deltaTime * m_nDirY;
		m_vecPos.x += Time.deltaTime * m_nDirX;

		// For the first 10 seconds the item bounces inside a camera-relative box (x within ±2.1, y
		// from -1.2 to 3.9) by giving that axis a new random speed pointing back inside. After
		// that it keeps its last direction and drifts away.
		if(m_fSinTime < 10.0f)
		{
			if(m_vecPos.x - m_GameCamera.transform.position.x < -2.1f)
			{
				m_nDirX = Random.Range(0.5f,1.2f);

			}
			else if(m_vecPos.x - m_GameCamera.transform.position.x > 2.1f)
			{
				
				m_nDirX = -1.0f * Random.Range(0.5f,1.2f);

			}
			
			if(m_vecPos.y - m_GameCamera.transform.position.y < -1.2f)
			{
				
				m_nDirY = Random.Range(0.5f,1.2f);

			}
			else if(m_vecPos.y - m_GameCamera.transform.position.y > 3.9f)
			{
		
				m_nDirY = -Random.Range(0.5f,1.2f);
				

			}
		}

		m_Transform.position = m_vecPos;

		// These limits are world coordinates, not camera-relative, so the item is removed once its
		// drift carries it past them.
		if(m_Transform.position.x < -4.0f || m_Transform.position.x > 4.0f ||
		   m_Transform.position.y < -3.0f || m_Transform.position.y > 6.0f)
		{
			Destroy(this.gameObject);
		}

	}

	/// <summary>
	/// Handles pickup. Passing false destroys the item; Destroy takes effect at the end of the
	/// frame, so the steps below still run this frame.
	/// </summary>
	public void Ani(bool bAni = true)
	{
		if(bAni == false)
		{
			Destroy(this.gameObject);
		}

		m_bMove = false;
		m_EffectObject.SetActive(true);
		m_ItemObject.gameObject.SetActive(false);
		// The collider is turned off so the item can't be collected again while its caption plays.
		this.GetComponent<Collider2D>().enabled = false;

		// Each type plays the plate, places the caption at its own vertical offset, plays its
		// caption clip and destroys the item when that clip ends.
		if(m_nType == 0)
		{
			m_Plate.Play();
			m_Text.transform.localPosition = new Vector3(0.0f,0.05f,0.0f);
			m_Text.Play("ingame_item_bomb");
			m_Text.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) 
			{
			
				Destroy(this.gameObject);
			};

		}
		else if(m_nType == 1)
		{
			m_Plate.Play();
			m_Text.transform.localPosition = new Vector3(0.0f,-0.043418f,0.0f);
			m_Text.Play("ingame_item_power_laser");
			m_Text.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) 
			{
				
				Destroy(this.gameObject);
			};
		}
		else if(m_nType == 2)
		{
			m_Plate.Play();
			m_Text.transform.localPosition = new Vector3(0.0f,-0.043418f,0.0f);
			m_Text.Play("ingame_item_power_shot");
			m_Text.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) 
			{
				
				Destroy(this.gameObject);
			};
		}
		else if(m_nType == 3)
		{
			m_Plate.Play();
			m_Text.transform.localPosition = new Vector3(0.0f,0.1129528f,0.0f);
			m_Text.Play("ingame_item_power_max");
			m_Text.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) 
			{
				
				Destroy(this.gameObject);
			};
		}

	}
	
}
