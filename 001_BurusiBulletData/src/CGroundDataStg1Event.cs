/// <summary>
/// Holds four public static tables of GROEVENTDATA records, each record built from two integers and
/// an eight-element int array, with no methods that read or change them, so callers use the fields
/// directly. In every table the first integer never decreases until the last entry, and that last
/// entry always has second integer -1, first integer 0 and an all-zero array.
/// </summary>
public class CGroundDataStg1Event {
	/// <summary>
	/// The constructor does nothing, and every field is static, so an instance carries no state of
	/// its own.
	/// </summary>
	public CGroundDataStg1Event() {}
	/// <summary>
	/// Four entries; only the one with second integer 16 sets a value, 32 in array element 2, while
	/// new int[8] gives the others eight zeros.
	/// </summary>
	public static GROEVENTDATA[] st_GRD0 = new GROEVENTDATA[]{new GROEVENTDATA(0, 13, new int[8]), new GROEVENTDATA(0, 16, new int[]{0,0,32,0,0,0,0,0}), new GROEVENTDATA(0, 2, new int[8]), new GROEVENTDATA(0, -1, new int[8])};
	/// <summary>
	/// This is the shortest table: one entry with second integer 13, then the closing -1 entry.
	/// </summary>
	public static GROEVENTDATA[] st_GRD1 = new GROEVENTDATA[]{new GROEVENTDATA(0, 13, new int[8]), new GROEVENTDATA(0, -1, new int[8])};
	/// <summary>
	/// The entry with second integer 14 is the only one here with a nonzero first integer, 544, so
	/// it sits between the zero-first entries and the closing entry.
	/// </summary>
	public static GROEVENTDATA[] st_GRD2 = new GROEVENTDATA[]{new GROEVENTDATA(0, 13, new int[8]), new GROEVENTDATA(0, 15, new int[8]), new GROEVENTDATA(544, 14, new int[8]), new GROEVENTDATA(0, -1, new int[8])};
	/// <summary>
	/// Most entries have second integer 16 and come in groups of four sharing a first integer, with
	/// array element 0 running 0 to 3 and element 2 varying. In each such group the element-2 value
	/// for index 2 equals the one for index 3 and is twice that for index 0; at 92 the values are
	/// 24, 36, 48, 48. Across groups, index 0's value falls 24, 20, 16, 12, 8, 6, 4 from 92 to 124,
	/// rises 5 to 8 from 256 to 268, and falls 7 to 4 from 408 to 420.
	/// </summary>
	public static GROEVENTDATA[] st_GRD3 = new GROEVENTDATA[]{new GROEVENTDATA(0, 13, new int[8]), new GROEVENTDATA(0, 27, new int[]{2,0,0,0,0,0,0,0}), new GROEVENTDATA(0, 15, new int[8]), new GROEVENTDATA(0, 16, new int[]{2,0,56,0,0,0,0,0}), new GROEVENTDATA(0, 16, new int[]{3,0,56,0,0,0,0,0}), new GROEVENTDATA(92, 16, new int[]{0,0,24,0,0,0,0,0}), new GROEVENTDATA(92, 16, new int[]{1,0,36,0,0,0,0,0}), new GROEVENTDATA(92, 16, new int[]{2,0,48,0,0,0,0,0}), new GROEVENTDATA(92, 16, new int[]{3,0,48,0,0,0,0,0}), new GROEVENTDATA(100, 16, new int[]{0,0,20,0,0,0,0,0}), new GROEVENTDATA(100, 16, new int[]{1,0,30,0,0,0,0,0}), new GROEVENTDATA(100, 16, new int[]{2,0,40,0,0,0,0,0}), new GROEVENTDATA(100, 16, new int[]{3,0,40,0,0,0,0,0}), new GROEVENTDATA(104, 16, new int[]{0,0,16,0,0,0,0,0}), new GROEVENTDATA(104, 16, new int[]{1,0,24,0,0,0,0,0}), new GROEVENTDATA(104, 16, new int[]{2,0,32,0,0,0,0,0}), new GROEVENTDATA(104, 16, new int[]{3,0,32,0,0,0,0,0}), new GROEVENTDATA(110, 16, new int[]{0,0,12,0,0,0,0,0}), new GROEVENTDATA(110, 16, new int[]{1,0,18,0,0,0,0,0}), new GROEVENTDATA(110, 16, new int[]{2,0,24,0,0,0,0,0}), new GROEVENTDATA(110, 16, new int[]{3,0,24,0,0,0,0,0}), new GROEVENTDATA(116, 16, new int[]{0,0,8,0,0,0,0,0}), new GROEVENTDATA(116, 16, new int[]{1,0,12,0,0,0,0,0}), new GROEVENTDATA(116, 16, new int[]{2,0,16,0,0,0,0,0}), new GROEVENTDATA(116, 16, new int[]{3,0,16,0,0,0,0,0}), new GROEVENTDATA(120, 16, new int[]{0,0,6,0,0,0,0,0}), new GROEVENTDATA(120, 16, new int[]{1,0,9,0,0,0,0,0}), new GROEVENTDATA(120, 16, new int[]{2,0,12,0,0,0,0,0}), new GROEVENTDATA(120, 16, new int[]{3,0,12,0,0,0,0,0}), new GROEVENTDATA(124, 16, new int[]{0,0,4,0,0,0,0,0}), new GROEVENTDATA(124, 16, new int[]{1,0,6,0,0,0,0,0}), new GROEVENTDATA(124, 16, new int[]{2,0,8,0,0,0,0,0}), new GROEVENTDATA(124, 16, new int[]{3,0,8,0,0,0,0,0}), new GROEVENTDATA(164, 11, new int[]{0,0,960,0,0,0,0,0}), new GROEVENTDATA(256, 16, new int[]{0,0,5,0,0,0,0,0}), new GROEVENTDATA(256, 16, new int[]{1,0,7,0,0,0,0,0}), new GROEVENTDATA(256, 16, new int[]{2,0,10,0,0,0,0,0}), new GROEVENTDATA(256, 16, new int[]{3,0,10,0,0,0,0,0}), new GROEVENTDATA(260, 16, new int[]{0,0,6,0,0,0,0,0}), new GROEVENTDATA(260, 16, new int[]{1,0,9,0,0,0,0,0}), new GROEVENTDATA(260, 16, new int[]{2,0,12,0,0,0,0,0}), new GROEVENTDATA(260, 16, new int[]{3,0,12,0,0,0,0,0}), new GROEVENTDATA(264, 16, new int[]{0,0,7,0,0,0,0,0}), new GROEVENTDATA(264, 16, new int[]{1,0,10,0,0,0,0,0}), new GROEVENTDATA(264, 16, new int[]{2,0,14,0,0,0,0,0}), new GROEVENTDATA(264, 16, new int[]{3,0,14,0,0,0,0,0}), new GROEVENTDATA(268, 16, new int[]{0,0,8,0,0,0,0,0}), new GROEVENTDATA(268, 16, new int[]{1,0,12,0,0,0,0,0}), new GROEVENTDATA(268, 16, new int[]{2,0,16,0,0,0,0,0}), new GROEVENTDATA(268, 16, new int[]{3,0,16,0,0,0,0,0}), new GROEVENTDATA(408, 16, new int[]{0,0,7,0,0,0,0,0}), new GROEVENTDATA(408, 16, new int[]{1,0,10,0,0,0,0,0}), new GROEVENTDATA(408, 16, new int[]{2,0,14,0,0,0,0,0}), new GROEVENTDATA(408, 16, new int[]{3,0,14,0,0,0,0,0}), new GROEVENTDATA(412, 16, new int[]{0,0,6,0,0,0,0,0}), new GROEVENTDATA(412, 16, new int[]{1,0,9,0,0,0,0,0}), new GROEVENTDATA(412, 16, new int[]{2,0,12,0,0,0,0,0}), new GROEVENTDATA(412, 16, new int[]{3,0,12,0,0,0,0,0}), new GROEVENTDATA(416, 16, new int[]{0,0,5,0,0,0,0,0}), new GROEVENTDATA(416, 16, new int[]{1,0,7,0,0,0,0,0}), new GROEVENTDATA(416, 16, new int[]{2,0,10,0,0,0,0,0}), new GROEVENTDATA(416, 16, new int[]{3,0,10,0,0,0,0,0}), new GROEVENTDATA(420, 16, new int[]{0,0,4,0,0,0,0,0}), new GROEVENTDATA(420, 16, new int[]{1,0,6,0,0,0,0,0}), new GROEVENTDATA(420, 16, new int[]{2,0,8,0,0,0,0,0}), new GROEVENTDATA(420, 16, new int[]{3,0,8,0,0,0,0,0}), new GROEVENTDATA(464, 16, new int[]{0,0,4,0,0,0,0,0}), new GROEVENTDATA(464, 16, new int[]{1,0,64,0,0,0,0,0}), new GROEVENTDATA(496, 21, new int[]{0,144,0,0,0,0,0,0}), new GROEVENTDATA(527, 30, new int[]{0,0,1,1,-1,-1,-1,-1}), new GROEVENTDATA(0, -1, new int[8])};
}
