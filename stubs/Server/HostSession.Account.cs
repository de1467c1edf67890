// Stand-in game server: host handlers for the account requests of the lobby (nickname change, tutorials, preset choice, notices, new-feature list, newcomer reward, kind-player vote).
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// The level (and top floor) the client asks for before the newcomer reward and the
		/// kind-player vote (KSettingWindow, KLobbyScene.CheckKindUserVote).
		/// </summary>
		public const int NewcomerRewardLevel = 300;
		public const int KindVoteTopFloor = 300;

		/// <summary>
		/// A new nickname: 3 when another hero bears it, 4 when the rule refuses it
		/// (AccountState.IsValidNickName).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_UPDATE_NICK_NAME)]
		private void OnUpdateNickName(ref PacketReader reader)
		{
			PKT_C2HS_UPDATE_NICK_NAME pkt = new PKT_C2HS_UPDATE_NICK_NAME(ref reader);
			string nickName = pkt.m_nickName != null ? pkt.m_nickName.Trim() : null;
			PKT_HS2C_UPDATE_NICK_NAME.Result result;
			if (m_account.m_hero == null)
			{
				result = PKT_HS2C_UPDATE_NICK_NAME.Result.UNKNOWN_ERROR;
			}
			else if (!AccountState.IsValidNickName(nickName))
			{
				result = PKT_HS2C_UPDATE_NICK_NAME.Result.NOT_USE_NICKNAME;
			}
			else if (m_server.State.FindAccountByNickName(nickName) != null)
			{
				result = PKT_HS2C_UPDATE_NICK_NAME.Result.DUPULICATE_NICKNAME;
			}
			else
			{
				m_account.m_info.m_name = nickName;
				m_account.m_info.m_updateNickNameTime = ServerState.FormatTime(m_server.State.Now);
				result = PKT_HS2C_UPDATE_NICK_NAME.Result.SUCCESS;
			}
			byte value = (byte)result;
			string name = m_account.m_info.m_name ?? "-";
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_UPDATE_NICK_NAME, new PKT_HS2C_UPDATE_NICK_NAME(ref value, ref name).Serialize);
		}

		/// <summary>
		/// Records a finished tutorial (index 0 is not one) and answers every finished one.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_COMPLETE_TUTORIAL)]
		private void OnCompleteTutorial(ref PacketReader reader)
		{
			PKT_C2HS_COMPLETE_TUTORIAL pkt = new PKT_C2HS_COMPLETE_TUTORIAL(ref reader);
			List<uint> done = m_account.m_info.m_completeTutorial;
			if (pkt.m_tutorialIndex != 0 && !done.Contains(pkt.m_tutorialIndex))
			{
				done.Add(pkt.m_tutorialIndex);
			}
			List<uint> list = new List<uint>(done);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_COMPLETE_TUTORIAL, new PKT_HS2C_COMPLETE_TUTORIAL(ref list).Serialize);
		}

		/// <summary>
		/// Chooses one of the hero's presets (1..presetCount): 3 for one it does not have, 4 for
		/// the one already chosen.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_SELECT_PRESET_INDEX)]
		private void OnSelectPresetIndex(ref PacketReader reader)
		{
			PKT_C2HS_SELECT_PRESET_INDEX pkt = new PKT_C2HS_SELECT_PRESET_INDEX(ref reader);
			PKT_HS2C_SELECT_PRESET_INDEX.Result result;
			int presetIndex = pkt.m_presetIndex;
			if (m_account.m_hero == null)
			{
				result = PKT_HS2C_SELECT_PRESET_INDEX.Result.UNKNOWN_ERROR;
			}
			else if (presetIndex < 1 || presetIndex > m_account.m_hero.m_presetCount)
			{
				result = PKT_HS2C_SELECT_PRESET_INDEX.Result.NOT_HAVE_PRESET;
			}
			else if (presetIndex == m_account.m_hero.m_selectedPresetIndex)
			{
				result = PKT_HS2C_SELECT_PRESET_INDEX.Result.CURRENT_PRESET;
			}
			else
			{
				m_account.m_hero.m_selectedPresetIndex = presetIndex;
				result = PKT_HS2C_SELECT_PRESET_INDEX.Result.SUCCESS;
			}
			byte value = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_SELECT_PRESET_INDEX, new PKT_HS2C_SELECT_PRESET_INDEX(ref value, ref presetIndex).Serialize);
		}

		/// <summary>
		/// The notices (no task: a head-0 answer).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_NOTICE_MSG)]
		private void OnNoticeMsg(ref PacketReader reader)
		{
			new PKT_C2HS_NOTICE_MSG(ref reader);
			List<TypeDefine.W2NoticeData> notices = m_server.State.m_notices;
			Push(HS_C_Protocol.HS2C_NOTICE_MSG, new PKT_HS2C_NOTICE_MSG(ref notices).Serialize);
		}

		/// <summary>
		/// The new-feature list (head 0), then NEW_FEATURE_MSG_END, which ends the task.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_NEW_FEATURE_MSG)]
		private void OnNewFeatureMsg(ref PacketReader reader)
		{
			PKT_C2HS_NEW_FEATURE_MSG pkt = new PKT_C2HS_NEW_FEATURE_MSG(ref reader);
			List<KNoticeInfoManager.NewFeature> features = m_server.State.m_newFeatures;
			Push(HS_C_Protocol.HS2C_NEW_FEATURE_MSG, new PKT_HS2C_NEW_FEATURE_MSG(ref features).Serialize);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_NEW_FEATURE_MSG_END, null);
		}

		/// <summary>
		/// The newcomer reward, once, from level 300: the account is marked rewarded
		/// (m_recommanderStatus, eNEWBIE_REWARD_STATUS) and the gift (ServerData.txt) is mailed.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_REWARD_NEWVI_USER)]
		private void OnRewardNewViUser(ref PacketReader reader)
		{
			PKT_C2HS_REWARD_NEWVI_USER pkt = new PKT_C2HS_REWARD_NEWVI_USER(ref reader);
			PKT_HS2C_REWARD_NEWVI_USER.Result result = PKT_HS2C_REWARD_NEWVI_USER.Result.UNKNOWN_ERROR;
			if (m_account.m_hero != null && m_account.m_info.m_recommanderStatus == 0 && m_account.m_hero.m_heroLevel >= NewcomerRewardLevel)
			{
				m_account.m_info.m_recommanderStatus = (int)eNEWBIE_REWARD_STATUS.REWARDED;
				MailProgressReward(0, m_server.State.m_newcomerGift);
				result = PKT_HS2C_REWARD_NEWVI_USER.Result.SUCCESS;
			}
			byte value = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_REWARD_NEWVI_USER, new PKT_HS2C_REWARD_NEWVI_USER(ref value).Serialize);
		}

		/// <summary>
		/// One vote for a kind player: the voter needs top floor 300 and may vote once, not for
		/// itself; the player must exist and have fewer than DEFINE.KIND_VOTE_MAX_COUNT votes.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_INSERT_KIND_PLAYER)]
		private void OnInsertKindPlayer(ref PacketReader reader)
		{
			PKT_C2HS_INSERT_KIND_PLAYER pkt = new PKT_C2HS_INSERT_KIND_PLAYER(ref reader);
			string nickName = pkt.m_nickName != null ? pkt.m_nickName.Trim() : "";
			AccountState target = nickName.Length > 0 ? m_server.State.FindAccountByNickName(nickName) : null;
			PKT_HS2C_INSERT_KIND_PLAYER.Result result;
			if (m_account.m_hero == null)
			{
				result = PKT_HS2C_INSERT_KIND_PLAYER.Result.UNKNOWN_ERROR;
			}
			else if (m_account.m_info.m_kindPlayerVoteFlag != 0)
			{
				result = PKT_HS2C_INSERT_KIND_PLAYER.Result.DUPLUCATE_VOTE;
			}
			else if (m_account.m_hero.m_worldInfo.m_topFloor < KindVoteTopFloor)
			{
				result = PKT_HS2C_INSERT_KIND_PLAYER.Result.LEVEL_CONDITION_FAIL;
			}
			else if (target == null)
			{
				result = PKT_HS2C_INSERT_KIND_PLAYER.Result.UNKNOWN_PLAYER;
			}
			else if (target == m_account)
			{
				result = PKT_HS2C_INSERT_KIND_PLAYER.Result.NOT_PICK_YOUR_SELF;
			}
			else if (target.m_info.m_kindCount >= DEFINE.KIND_VOTE_MAX_COUNT)
			{
				result = PKT_HS2C_INSERT_KIND_PLAYER.Result.FULL_INSERT_PLAYER;
			}
			else
			{
				target.m_info.m_kindCount += 1;
				m_account.m_info.m_kindPlayerVoteFlag = 1;
				result = PKT_HS2C_INSERT_KIND_PLAYER.Result.SUCCESS;
			}
			byte value = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_INSERT_KIND_PLAYER, new PKT_HS2C_INSERT_KIND_PLAYER(ref value).Serialize);
		}
	}
}
