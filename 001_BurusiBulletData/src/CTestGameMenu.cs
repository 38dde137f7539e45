/*
 * Test menu drawn with IMGUI that lets a developer pick player one's character, pet and four mini
 * pets, then start the game scene. Start turns on development mode in the shared CGameData
 * singleton and sets default choices. Each OnGUI pass then draws six button columns across the top
 * of the screen and a Start button in the lower right. Every press writes straight into
 * Singleton<CGameData>.Instance.m_1P, so the last press in each column before Start is the one
 * that takes effect.
 */
using UnityEngine;

public class CTestGameMenu : MonoBehaviour
{
	float m_width;
	float m_height;

	void Awake()
	{
		// Screen.width and Screen.height are ints, so these divisions drop the remainder before
		// the float is stored. For example, 1280 / 6 gives 213 and 720 / 20 gives 36.
		m_width = Screen.width / 6;
		m_height = Screen.height / 20;
	}

	// Use this for initialization
	void Start ()
	{	
		// The defaults match the first button of DrawCharacter (yuri_1) and of DrawPet (roki_1).
		// Mini pet slots are not touched here.
		Singleton<CGameData>.Instance.m_bDevelopmentMode = true;
		Singleton<CGameData>.Instance.m_1P.SetCharacterData( 0 , 1 );
		Singleton<CGameData>.Instance.m_1P.SetPetData( 0 , 0 , 0 , 0 );
	}

	void OnGUI ()
	{
		// Column k starts at x = m_width * k. With six columns of a sixth of the width each, the
		// buttons span the top of the screen.
		DrawCharacter( (m_width * 0), 0, m_width, m_height );
		DrawPet( (m_width * 1), 0, m_width, m_height );

		DrawMiniPet( 0, (m_width * 2), 0, m_width, m_height );
		DrawMiniPet( 1, (m_width * 3), 0, m_width, m_height );
		DrawMiniPet( 2, (m_width * 4), 0, m_width, m_height );
		DrawMiniPet( 3, (m_width * 5), 0, m_width, m_height );

		// The Start button is twice the cell size in each direction and sits against the
		// bottom-right corner. On a 1280x720 screen the cells are 213x36, so this button is 426x72
		// at (854, 648).
		DrawCommon( (Screen.width - m_width * 2f), (Screen.height - m_height * 2f), m_width * 2, m_height * 2 );
	}

	void DrawCharacter( float x , float y, float width, float height )
	{
		// i++ is a post-increment, so the first button sits at y and each later one sits one row
		// lower. In this method only the first argument of SetCharacterData changes between
		// buttons, and the second is 1 in every case.
		int i = 0;

		if( GUI.Button( new Rect( x, y + height * i++, width, height ), "yuri_1" ) ){
			Singleton<CGameData>.Instance.m_1P.SetCharacterData( 0 , 1 );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "miki_1" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetCharacterData( 1 , 1 );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "reco_1" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetCharacterData( 2 , 1 );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "palm_1" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetCharacterData( 3 , 1 );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "reco_2" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetCharacterData( 4 , 1 );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "palm_2" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetCharacterData( 5 , 1 );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "reco_3" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetCharacterData( 6 , 1 );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "palm_3" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetCharacterData( 7 , 1 );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "yuri_2" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetCharacterData( 8 , 1 );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "yuri_3" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetCharacterData( 9 , 1 );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "mai_1" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetCharacterData( 10 , 1 );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "kyou_1" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetCharacterData( 11 , 1 );
		}
	}

	void DrawPet( float x , float y, float width, float height )
	{
		// The buttons are stacked the same way as in DrawCharacter. Only the first argument of
		// SetPetData differs, and the other three are 0 for every button.
		int i = 0;

		if( GUI.Button( new Rect( x, y + height * i++, width, height ), "roki_1" ) ){
			Singleton<CGameData>.Instance.m_1P.SetPetData( 0 , 0 , 0, 0 );
		}
		
		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "burusi_1" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetPetData( 1 , 0 , 0, 0 );
		}
		
		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "hirow_1" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetPetData( 2 , 0 , 0, 0 );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "kiniro_1" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetPetData( 3 , 0 , 0, 0 );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "hirow_2" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetPetData( 4 , 0 , 0, 0 );
		}
		
		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "kiniro_2" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetPetData( 5 , 0 , 0, 0 );
		}
		
		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "hirow_3" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetPetData( 6 , 0 , 0, 0 );
		}
		
		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "kiniro_3" ) )
		{
			Singleton<CGameData>.Instance.m_1P.SetPetData( 7 , 0 , 0, 0 );
		}
	}

	void DrawMiniPet( int miniPet, float x , float y, float width, float height )
	{
		// miniPet selects the slot (OnGUI passes 0 to 3) and is also passed as the third argument
		// of SetData. A press therefore changes only that slot, leaving the other three as they
		// were.
		int i = 0;

		if( GUI.Button( new Rect( x, y + height * i++, width, height ), "robin_1" ) ){
			Singleton<CGameData>.Instance.m_1P.m_MiniPet[ miniPet ].SetData( 0, 0, miniPet );
		}
		
		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "buri_1" ) )
		{
			Singleton<CGameData>.Instance.m_1P.m_MiniPet[ miniPet ].SetData( 1, 0, miniPet );
		}
		
		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "hicon_1" ) )
		{
			Singleton<CGameData>.Instance.m_1P.m_MiniPet[ miniPet ].SetData( 2, 0, miniPet );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "kio_1" ) )
		{
			Singleton<CGameData>.Instance.m_1P.m_MiniPet[ miniPet ].SetData( 3, 0, miniPet );
		}

		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "hicon_2" ) )
		{
			Singleton<CGameData>.Instance.m_1P.m_MiniPet[ miniPet ].SetData( 4, 0, miniPet );
		}
		
		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "kio_2" ) )
		{
			Singleton<CGameData>.Instance.m_1P.m_MiniPet[ miniPet ].SetData( 5, 0, miniPet );
		}
		
		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "hicon_3" ) )
		{
			Singleton<CGameData>.Instance.m_1P.m_MiniPet[ miniPet ].SetData( 6, 0, miniPet );
		}
		
		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "kio_3" ) )
		{
			Singleton<CGameData>.Instance.m_1P.m_MiniPet[ miniPet ].SetData( 7, 0, miniPet );
		}
	}


	void DrawCommon( float x , float y, float width, float height )
	{
		int i = 0;
		
		// m_bDataSetup is set before the scene switch, so it is already true when the "game" scene
		// loads.
		if( GUI.Button( new Rect( x , y + height * i++, width, height ), "Start" ) )
		{
			Singleton<CGameData>.Instance.m_bDataSetup = true;
			Application.LoadLevel( "game" );
		}
	}
}
