namespace SolteZo
{
	// Named only by the alias "using Event = SolteZo.CNotifier.Event;" (CSendMessage, CReward_Complete, CRankChange); no member is used.
	public class CNotifier
	{
		public class Event
		{
		}
	}
}
