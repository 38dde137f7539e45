/// <summary>Codes of the BP2Net requests: a request answers HTTP_RC_OK (1, the same as BP2Net.ERRORCODE.SUCCESS) when it succeeds.</summary>
public class BP2NetDefine
{
	public enum HTTP_RETURN_CODE { HTTP_RC_OK = 1 }

	public enum EVENT_TYPE { EVENT_CHARACTER = 1 }
}
