/// <summary>
/// Holds four shared static tables of GROEVENTDATA records, each record built from a uint, an int
/// and an eight-int array. The fields are public and not readonly, so any change is seen by every
/// reader. Each table opens with an int-13 entry and closes with an all-zero entry whose int is -1,
/// the only negative int in that position; the uint values before it never decrease.
/// </summary>
public class CGroundDataStg3Event
{
	/// <summary>
	/// Does nothing, since all data lives in static fields that callers can read without an
	/// instance.
	/// </summary>
	public CGroundDataStg3Event()
	{
	}

	/// <summary>
	/// Every entry sits at uint 0; only the int-16 entry has a nonzero array, with 1 in its third
	/// slot.
	/// </summary>
	public static GROEVENTDATA[] st_GRD0 = new GROEVENTDATA[]
	{
		new GROEVENTDATA( (uint)0x00000000, (int)13, new int[] {0, 0, 0, 0, 0, 0, 0, 0} ),
		new GROEVENTDATA( (uint)0x00000000, (int)16, new int[] {0, 0, 1, 0, 0, 0, 0, 0}),
		new GROEVENTDATA( (uint)0x00000000, (int)2, new int[] {0, 0, 0, 0, 0, 0, 0, 0} ),
		new GROEVENTDATA( (uint)0x00000000, (int)-1, new int[] {0, 0, 0, 0, 0, 0, 0, 0} )
	};

	/// <summary>
	/// Differs from st_GRD0 in its int-16 array, {1, 0, 8}, and in an int-0 entry at uint 0x2bc
	/// (700) where st_GRD0 has an int-2 entry.
	/// </summary>
	public static GROEVENTDATA[] st_GRD1 = new GROEVENTDATA[]
	{
		new GROEVENTDATA( (uint)0x00000000, (int)13, new int[] {0, 0, 0, 0, 0, 0, 0, 0} ),
		new GROEVENTDATA( (uint)0x00000000, (int)16, new int[] {1, 0, 8, 0, 0, 0, 0, 0} ),
		new GROEVENTDATA( (uint)0x000002bc, (int)0, new int[] {0, 0, 0, 0, 0, 0, 0, 0} ),
		new GROEVENTDATA( (uint)0x00000000, (int)-1, new int[] {0, 0, 0, 0, 0, 0, 0, 0} )
	};

	/// <summary>
	/// Entries from 0xf9 to 0x19a come in threes sharing a uint and int 16, with arrays starting 1,
	/// 2, 3 and third slots n, n, 2n; for 0xf9 that is 10, 10, 20. Across groups n climbs 10, 12,
	/// 14, 16 up to 0x102, then falls 14, 12, 10, 8. Single entries with ints 21, 16 (uints 0x280
	/// to 0x282, third slot 2, 3, 4) and 30 follow.
	/// </summary>
	public static GROEVENTDATA[] st_GRD2 = new GROEVENTDATA[]
	{
		new GROEVENTDATA( (uint)0x00000000, (int)13, new int[] {0, 0, 0, 0, 0, 0, 0, 0} ),
		new GROEVENTDATA( (uint)0x00000000, (int)16, new int[] {2, 0, 8, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x000000f9, (int)16, new int[] {1, 0, 10, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x000000f9, (int)16, new int[] {2, 0, 10, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x000000f9, (int)16, new int[] {3, 0, 20, 0, 0, 0, 0, 0}),

	    new GROEVENTDATA( (uint)0x000000fb, (int)16, new int[] {1, 0, 12, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x000000fb, (int)16, new int[] {2, 0, 12, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x000000fb, (int)16, new int[] {3, 0, 24, 0, 0, 0, 0, 0}),

	    new GROEVENTDATA( (uint)0x000000fd, (int)16, new int[] {1, 0, 14, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x000000fd, (int)16, new int[] {2, 0, 14, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x000000fd, (int)16, new int[] {3, 0, 28, 0, 0, 0, 0, 0}),


	    new GROEVENTDATA( (uint)0x00000102, (int)16, new int[] {1, 0, 16, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x00000102, (int)16, new int[] {2, 0, 16, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x00000102, (int)16, new int[] {3, 0, 32, 0, 0, 0, 0, 0}),

	    new GROEVENTDATA( (uint)0x00000194, (int)16, new int[] {1, 0, 14, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x00000194, (int)16, new int[] {2, 0, 14, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x00000194, (int)16, new int[] {3, 0, 28, 0, 0, 0, 0, 0}),

	    new GROEVENTDATA( (uint)0x00000197, (int)16, new int[] {1, 0, 12, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x00000197, (int)16, new int[] {2, 0, 12, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x00000197, (int)16, new int[] {3, 0, 24, 0, 0, 0, 0, 0}),

	    new GROEVENTDATA( (uint)0x00000199, (int)16, new int[] {1, 0, 10, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x00000199, (int)16, new int[] {2, 0, 10, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x00000199, (int)16, new int[] {3, 0, 20, 0, 0, 0, 0, 0}),

	    new GROEVENTDATA( (uint)0x0000019a, (int)16, new int[] {1, 0, 8, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x0000019a, (int)16, new int[] {2, 0, 8, 0, 0, 0, 0, 0}),
	    new GROEVENTDATA( (uint)0x0000019a, (int)16, new int[] {3, 0, 16, 0, 0, 0, 0, 0}),


	    new GROEVENTDATA( (uint)0x00000270, (int)21, new int[] {0, 48, 0, 0, 0, 0, 0, 0} ),

	    new GROEVENTDATA( (uint)0x00000280, (int)16, new int[] {0, 0, 2, 0, 0, 0, 0, 0} ),
	    new GROEVENTDATA( (uint)0x00000281, (int)16, new int[] {0, 0, 3, 0, 0, 0, 0, 0} ),
	    new GROEVENTDATA( (uint)0x00000282, (int)16, new int[] {0, 0, 4, 0, 0, 0, 0, 0} ),

	    new GROEVENTDATA( (uint)0x00000296, (int)30, new int[] {0, 0, 0, 0, -1, -1, -1, -1} ),

	    new GROEVENTDATA( (uint)0x00000000, (int)-1, new int[] {0, 0, 0, 0, 0, 0, 0, 0} )
	};

	/// <summary>
	/// Its int-6 entry's second slot, 43*0x100+176, evaluates to 11184, with 43 in the upper byte
	/// and 176 in the lower; its third slot, 0x280, is 640.
	/// </summary>
	public static GROEVENTDATA[] st_GRD3 = new GROEVENTDATA[]
	{
		new GROEVENTDATA( (uint)0x00000000, (int)13, new int[] {0, 0, 0, 0, 0, 0, 0, 0} ),
		new GROEVENTDATA( (uint)0x00000000, (int)16, new int[] {3, 0, 16, 0, 0, 0, 0, 0}),
		new GROEVENTDATA( (uint)0x00000000, (int)6, new int[] {3, 43*0x100+176, 0x280, 0, 0, 0, 0, 0} ),
		new GROEVENTDATA( (uint)0x00000000, (int)-1, new int[] {0, 0, 0, 0, 0, 0, 0, 0} )
	};
}
