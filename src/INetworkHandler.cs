/*
 * Callbacks that deliver server responses to the game. They cover profile and guest users, world
 * opponents and their stores, challenges, store lists, purchases and equips, leaderboards, rivals,
 * daily bonus, ads and pictures, offline sync completions, social account mapping, friend lists
 * and connectivity. Results arrive as typed objects or lists, textures or plain flags.
 */
using System.Collections.Generic;
using UnityEngine;

public interface INetworkHandler
{
	void GetProfileDataCallBack();

	void SetGuestUserCallBack(int uid);

	void GetGuestUserCallBack(CUserData data);

	void GetWorldPlayerCallBack(COpponentData data);

	void GetWorldBulkCallBack(List<COpponentData> a_listOfWorldBulkData);

	void GetWorldPlayerStoreCallback(COpponentStoreData data);

	void SendChallengeResponseSuccess();

	void SetChallengeResultSuccess();

	void CloseChallengeSuccess();

	void SetChallengeLogList(List<CChallengeLogData> a_challengeList);

	/// <summary>
	/// Takes a flag that says whether this is an error popup, and the CNetworkHandler instance it
	/// concerns.
	/// </summary>
	void ShowErrorPopup(bool isErrorPopup, CNetworkHandler a_object);

	void AddStoreList(List<CCustmizeObject> a_lstOfObject);

	void AddOpponentStoreList(List<CCustmizeObject> a_lstOfObject);

	/// <summary>
	/// The coin and cash amounts arrive as strings, while the item id and extra id are integers.
	/// </summary>
	void SetPurchaseCallback(string a_strcoins, string a_strcash, int a_iID, int a_extraid);

	void SetEquippedCallback(int a_iID, bool a_bEquip);

	void GetLeaderBoardCallback(List<CLeaderBoardData> a_LeaderBoardDataList);

	void GetRivalListDataCallback(List<CRivalFriendsData> a_rivalFriendsList);

	void SetRivalListDataCallBack(int a_type);

	void GetDailyBonusCallBack(bool a_bool);

	void GetOfflineDailyBonusCallback();

	void GetRecommendationEngineAdCallback(Texture2D a_adTexture);

	void ServerInAppRequestCallback(string a_userID, string a_productID, string a_TransactionID);

	void GetProfilePictureCallBack(Texture2D a_texture);

	/// <summary>
	/// This and the five Offline...SyncCallBack methods after it each report the end of syncing one
	/// kind of data: purchases, equips, consumes, scores, daily bonus or profile.
	/// </summary>
	void OfflinePurchasesSyncCallBack();

	void OfflineEquipSyncCallBack();

	void OfflineConsumeSyncCallBack();

	void OfflineScoreSyncCallBack();

	void OfflineSetDailyBonusSyncCallBack();

	void OfflineProfileSyncCallBack();

	void SetPokePushNotificationCallBack();

	void FacebookMappingCallback();

	void FacebookReMappingCallback();

	void FacebookUnlinkCallback();

	void GetFBFriendListCallBack();

	void SetFBFriendListCallBack();

	void IsInternetAvailable(bool a_internet);
}
