/*
 * Adds the number in each pressed button's name to a list and opens Menu once the list is exactly
 * 1, 1, 4, 3; while the intro touch screen is showing, a press is passed to that screen instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class CHiddenMenu : MonoBehaviour
{
	public GameObject Menu;
	private List<int> hiddenCommand;

	void Awake()
	{
		hiddenCommand = new List<int>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(hiddenCommand.Count == 4 &&
		   hiddenCommand[0] == 1 &&
		   hiddenCommand[1] == 1 &&
		   hiddenCommand[2] == 4 &&
		   hiddenCommand[3] == 3)
		{
			hiddenCommand.Clear();
			Menu.SetActive(true);
		}
	}
	
	public void OnHiddenButton()
	{
		if(Menu.activeSelf == false)
		{
			//히든 커맨드를 사용하기전에 Intro를 Touch 할 수 있도록 한다.
			if(((CIntroScreen)((CIntroSceneManager)SolteZo.CSolteZo.Instance.sceneManager).screen).m_TouchScreen.activeSelf == true)
			{
				((CIntroScreen)((CIntroSceneManager)SolteZo.CSolteZo.Instance.sceneManager).screen).OnTouchScreen();
			}
			else
			{
				// Convert.ToInt32 throws if the pressed button's name is not a number.
				hiddenCommand.Add(System.Convert.ToInt32(UIButton.current.name));
			}
		}
	}
}
