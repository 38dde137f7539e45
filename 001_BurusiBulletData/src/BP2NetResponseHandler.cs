/*
 * Keeps one shared component whose public delegate fields hold callbacks for network replies,
 * grouped by the shape of data each reply carries. The static Instance property returns that
 * component. The first time it is read, it finds one already in the scene or creates a new one, so
 * every caller reaches the same fields. The fields are plain public delegates: assigning with =
 * replaces any earlier subscriber, += adds one, and a field nobody set stays null.
 */
using System.Text;	// UTF8Encoding
using System.Resources;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Purchasing;

using SimpleJSON;

public class BP2NetResponseHandler : MonoBehaviour
{
	/// <summary>
	/// Cached reference. Unity overrides the boolean test on UnityEngine.Object, so a destroyed
	/// component also reads as false, and Instance then looks it up or builds it again.
	/// </summary>
	static BP2NetResponseHandler _instance;

	/// <summary>
	/// Shape for replies that report only success or failure.
	/// </summary>
	public delegate void delegateComplete(bool success);
	public delegateComplete initComplete;
	
	/// <summary>
	/// Shape for replies that report a server return code as an int.
	/// </summary>
	public delegate void delegateCompleteWithReturnCode(int retCode);
	public delegateCompleteWithReturnCode termsAgreeReady;
	public delegateComplete loginReady;
	public delegateComplete resourceDownloadReady;
	
	/// <summary>
	/// Three integers for an SNS login result: an action value, a result code and a detail code.
	/// </summary>
	public delegate void delegateSnsLoginComplete(int action, int hspresultcode, int hspresultcodedetail);
	public delegateSnsLoginComplete snsLoginComplete;
	public delegateCompleteWithReturnCode gameServerWebLoginComplete;
	public delegateCompleteWithReturnCode refreshServerLidstComplete;
	
	public delegateComplete loadBaseDataComplete;
	public delegateComplete loadFriendsComplete;
	
	public delegateCompleteWithReturnCode startPlayComplete;
	/// <summary>
	/// End-of-play reply: experience comes as a ulong, while gold, jewel and freeJewel arrive as
	/// separate ints.
	/// </summary>
	public delegate void delegateEndPlayComplete(int retCode, ulong obtainExp, int gold, int jewel, int freeJewel);
	public delegateEndPlayComplete endPlayComplete;
	public delegateCompleteWithReturnCode collectPlayInfoComplete;
	public delegateCompleteWithReturnCode continuePlayComplete;
	public delegateComplete useItemComplete;
	public delegateComplete useInGameItemComplete;
	public delegateCompleteWithReturnCode changeItemSlotComplete;
	
	public delegateCompleteWithReturnCode changeCharacterSlotComplete;
	public delegateCompleteWithReturnCode changePetSlotComplete;
	public delegateCompleteWithReturnCode changeMiniPetSlotComplete;
	
	/// <summary>
	/// Return code plus the parsed JSON node, for replies whose payload the receiver reads itself.
	/// </summary>
	public delegate void delegateCompleteWithReturnCodeAndJsonNode(int retCode, JSONNode node);
	public delegateCompleteWithReturnCodeAndJsonNode buyGoodComplete;
	
	public delegate void delegateExpandMiniPetInventoryComplete(int retCode, int minipetMaxCount, int restJewel);
	public delegateExpandMiniPetInventoryComplete expandMiniPetInventoryComplete;
	
	/// <summary>
	/// Receives a JSONArray with no return code. presentListComplete and openPresentListComplete
	/// share this shape.
	/// </summary>
	public delegate void delegatePresentListComplete(JSONArray list);
	public delegatePresentListComplete presentListComplete;
	public delegatePresentListComplete openPresentListComplete;
	
	public delegateCompleteWithReturnCode sendPresentComplete;

	public delegateCompleteWithReturnCode deletePresentComplete;
	public delegateCompleteWithReturnCode changeSpiritComplete;
	public delegateCompleteWithReturnCode changeOptionComplete;
	public delegateCompleteWithReturnCode updateUserDataComplete;
	public delegateCompleteWithReturnCodeAndJsonNode getOtherUserDataComplete;
	/// <summary>
	/// Return code plus a JSONArray, used by the list-style replies such as friend search and
	/// events.
	/// </summary>
	public delegate void delegateCompleteWithReturnCodeAndJsonArray(int retCode, JSONArray result);
	public delegateCompleteWithReturnCodeAndJsonArray getOtherUserData2Complete;
	public delegate void delegateCompleteWithJSONArray(JSONArray arr);
	public delegateCompleteWithJSONArray noticeListComplete;
	public delegateCompleteWithReturnCodeAndJsonNode lotteryBoardListComplete;
	public delegateCompleteWithReturnCodeAndJsonNode lotteryBoardComplete;
	public delegateCompleteWithReturnCodeAndJsonNode lotteryConfigComplete;
	public delegateCompleteWithReturnCode unlockMiniPetSlotComplete;
	public delegateCompleteWithReturnCodeAndJsonNode rewardPrizeWorldRankingComplete;
	public delegateComplete groupRankingListComplete;
	public delegateCompleteWithReturnCodeAndJsonNode rewardGroupRankingComplete;
	public delegateCompleteWithReturnCode startSkillComplete;
	public delegateCompleteWithReturnCode endSkillComplete;
	public delegateCompleteWithReturnCode requestRegisterFriendComplete;
	public delegateCompleteWithReturnCode requestCancelRegisterFriendComplete;
	public delegateCompleteWithReturnCode requestRejectRegisterFriendComplete;
	public delegateCompleteWithReturnCode requestDeleteFriendComplete;
	public delegateCompleteWithReturnCode requestAcceptRegisterFriendComplete;
	public delegateCompleteWithReturnCodeAndJsonArray findFriendByNickNameComplete;
	public delegateCompleteWithReturnCodeAndJsonArray recommandFriendsComplete;
	public delegateCompleteWithReturnCodeAndJsonArray getStaticEventComplete;
	public delegateCompleteWithReturnCodeAndJsonArray getStaticRewardEventComplete;
	public delegateCompleteWithReturnCode specialMatchListComplete;
	public delegateCompleteWithReturnCode joinSpecialMatchComplete;
	public delegateCompleteWithReturnCode buySpecialMatchTicketComplete;
	/// <summary>
	/// The ranking reply carries the match index and group, the ranking rows as an array, and the
	/// caller's own rank as a separate node.
	/// </summary>
	public delegate void delegateSpecialMatchRankingComplete(int retCode, int matchIdx, int group, JSONArray result, JSONNode myRank);
	public delegateSpecialMatchRankingComplete specialMatchRankingComplete;
	public delegateCompleteWithReturnCodeAndJsonNode useCouponComplete;
	/// <summary>
	/// Besides the return code, a nickname change hands back a suggested nickname string.
	/// </summary>
	public delegate void delegateChangeNickNameComplete(int retCode, string recommendNickName);
	public delegateChangeNickNameComplete changeNickNameComplete;
	public delegateCompleteWithReturnCode changeLanguageCountryComplete;
	public delegate void delegateUpdateMiniPetLevelUpComplete(int retCode, int cost, int newLevel, ulong newIdx);
	public delegateCompleteWithReturnCode updateMiniPetLevelUpComplete;
	public delegateCompleteWithReturnCodeAndJsonNode battleDataComplete;
	public delegateCompleteWithReturnCodeAndJsonNode onBuyBillingStoreComplete;
	public delegateCompleteWithReturnCodeAndJsonNode onPurchaseRequestComplete;
	public delegateCompleteWithReturnCodeAndJsonNode onItemDeliveryRequestComplete;
	/// <summary>
	/// Return code plus a bool, used by changeLoginTypeComplete.
	/// </summary>
	public delegate void delegateCompleteWithReturnCodeAndBool(int retCode, bool retBool);
	public delegateCompleteWithReturnCodeAndBool changeLoginTypeComplete;
	public delegateComplete isAttendancePopup;
	public delegateComplete refreshBaseDataPartialComplete;

	public static BP2NetResponseHandler Instance
	{
		get
		{
			// Lazy lookup: search the loaded scenes first, and create a new object only if that
			// finds nothing.
			if( !_instance )
			{
				// FindObjectOfType returns an active handler already present, so one placed in a
				// scene is reused rather than duplicated.
				_instance = FindObjectOfType( typeof(BP2NetResponseHandler) ) as BP2NetResponseHandler;
				if( !_instance )
				{
					// The new GameObject is named after the class, and the handler is added to it
					// as a component.
					_instance = new GameObject( "BP2NetResponseHandler" ).AddComponent( typeof(BP2NetResponseHandler) ) as BP2NetResponseHandler;
					// Keeps the created object across scene loads, so its registered delegates
					// survive. A handler found in the scene on the line above is not marked here.
					// It can therefore be destroyed on a scene change, and the next access then
					// yields another instance with every delegate field null.
					DontDestroyOnLoad( _instance );
				}//if !_instance
			}//if !_instance

			return _instance;
		}//get
	}//Instance

	public void Init()
	{
	}//Init
}//end of file
