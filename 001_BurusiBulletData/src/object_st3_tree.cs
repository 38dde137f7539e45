/*
 * Initializes through InitEnemy(1, 0) on Start and adds no behaviour of its own.
 */
using UnityEngine;

public class object_st3_tree : CEnemyBase	// 樹。3人目のボスで上から降りてくる
{
	
	void Start()
	{		
		InitEnemy( 1, 0 );
	}
};
