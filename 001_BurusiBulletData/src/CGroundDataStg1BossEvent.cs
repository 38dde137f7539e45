/// <summary>
/// Holds one static five-entry GROEVENTDATA table; each entry takes an unsigned value, a signed
/// value and eight ints.
/// </summary>
public class CGroundDataStg1BossEvent
{
	public static GROEVENTDATA[] st_GRD1 = new GROEVENTDATA[5]
	{
		new GROEVENTDATA(0u, 13, new int[8]),
		new GROEVENTDATA(0u, 16, new int[8] { 1, 256, 32, 0, 0, 0, 0, 0 }),
		new GROEVENTDATA(0u, 2, new int[8] { 1, 0, 0, 0, 0, 0, 0, 0 }),
		new GROEVENTDATA(32u, 24, new int[8] { 288, 0, 0, 0, 0, 0, 0, 0 }),
		new GROEVENTDATA(0u, -1, new int[8])
	};
}
