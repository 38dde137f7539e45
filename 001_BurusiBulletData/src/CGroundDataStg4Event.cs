/*
 * Holds four static tables of GROEVENTDATA entries, created once when the class is first used and
 * shared by every caller. Each table opens with an entry whose second value is 13 and closes with
 * one whose second value is -1. Before that closing entry, the first values never decrease.
 */
using UnityEngine;

public class CGroundDataStg4Event
{
	/// <summary>
	/// The constructor does nothing, because all data is static and no instance is needed to read
	/// it.
	/// </summary>
	public CGroundDataStg4Event ()
	{
	}

	public static GROEVENTDATA[] st_GRD0 = {
		new GROEVENTDATA (0,	13,	new int[]{	0	,	0	,	0	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (0,	16,	new int[]{	0	,	0	,	4	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (0,	2,	new int[]{	0	,	0	,	0	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (0,	-1,	new int[]{	0	,	0	,	0	,	0	,	0	,	0	,	0	,	0	}),
	};

	/// <summary>
	/// Only this table goes past first value 0. It has five entries at 805, four of them with
	/// second value 16 and first array values 0 to 3, and then an entry at 855.
	/// </summary>
	public static GROEVENTDATA[] st_GRD1 = {
		new GROEVENTDATA (0,	13,	new int[]{	0	,	0	,	0	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (0,	16,	new int[]{	1	,	0	,	8	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (805,	16,	new int[]{	0	,	0	,	4	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (805,	16,	new int[]{	1	,	0	,	4	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (805,	16,	new int[]{	2	,	0	,	4	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (805,	16,	new int[]{	3	,	0	,	4	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (805,	24,	new int[]{	209	,	0	,	0	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (855,	0,	new int[]{	0	,	0	,	0	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (0,	-1,	new int[]{	0	,	0	,	0	,	0	,	0	,	0	,	0	,	0	}),
	};

	/// <summary>
	/// st_GRD2 and st_GRD3 differ only in the first array value of their second entry. In st_GRD1
	/// to st_GRD3, that value equals the table's own number.
	/// </summary>
	public static GROEVENTDATA[] st_GRD2 = {
		new GROEVENTDATA (0,	13,	new int[]{	0	,	0	,	0	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (0,	16,	new int[]{	2	,	0	,	8	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (835,	0,	new int[]{	0	,	0	,	0	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (0,	-1,	new int[]{	0	,	0	,	0	,	0	,	0	,	0	,	0	,	0	}),
	};

	public static GROEVENTDATA[] st_GRD3 = {
		new GROEVENTDATA (0,	13,	new int[]{	0	,	0	,	0	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (0,	16,	new int[]{	3	,	0	,	8	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (835,	0,	new int[]{	0	,	0	,	0	,	0	,	0	,	0	,	0	,	0	}),
		new GROEVENTDATA (0,	-1,	new int[]{	0	,	0	,	0	,	0	,	0	,	0	,	0	,	0	}),
	};
}
