/*
 * Handles the guild and guild-dungeon replies of the HS2C packet set and supplies the transport
 * hooks that number, encrypt, decrypt and route packets. Each handler casts the packet's result
 * code to its enum and reacts by showing a localized OK message box titled with text 200, updating
 * cached guild state on KMy, or redrawing open guild windows. Outgoing packets get a sequence
 * number in InitializePacket and are encrypted past the header; incoming ones are decrypted past
 * the header and read by OnRecvMessage, which sends protocol 1 messages to the matching
 * transaction task and everything else to the general receiver. Initialize clears the counter and
 * both cipher modules before base initialization, so encryption stays off until something sets
 * them.
 */
using System.Threading;
using UnityEngine;

namespace PelveVio
{
    public partial class LowHostNet : TcpNetManager, HS_C_Packet.HS_C_ReceiveHandle
    {

        /// <summary>
        /// Every outcome, success included, ends in one message box; only the body text id changes,
        /// and unknown codes fall to 216. Nothing in local guild state is touched here.
        /// </summary>
        public void RPC_HS2C_GUILD_JOIN_APPROVAL(ref HS_C_Packet.PKT_HS2C_GUILD_JOIN_APPROVAL pkt)
        {
            switch ((HS_C_Packet.PKT_HS2C_GUILD_JOIN_APPROVAL.Result)pkt.m_result)
            {
                case HS_C_Packet.PKT_HS2C_GUILD_JOIN_APPROVAL.Result.SUCCESS:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(211), null, null, false);
                        break;
                    }
                case HS_C_Packet.PKT_HS2C_GUILD_JOIN_APPROVAL.Result.DUPLICATE_JOIN_GUILD:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),     KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(212), null, null, false);
                        break;
                    }
                
                case HS_C_Packet.PKT_HS2C_GUILD_JOIN_APPROVAL.Result.JOIN_ANOTHER_GUILD:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(213), null, null, false);
                        break;
                    }

                // Text 214 is shared with the NOT_OWNER cases of the kick and delete handlers, so
                // changing it changes all three.
                case HS_C_Packet.PKT_HS2C_GUILD_JOIN_APPROVAL.Result.NOT_OWNER:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(214), null, null, false);
                        break;
                    }

                case HS_C_Packet.PKT_HS2C_GUILD_JOIN_APPROVAL.Result.USER_COUNT_OVER:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(209), null, null, false);
                        break;
                    }

                case HS_C_Packet.PKT_HS2C_GUILD_JOIN_APPROVAL.Result.ERROR_USER_NAME:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(215), null, null, false);
                        break;
                    }
                default:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(216), null, null, false);
                        break;
                    }

            }
        }
        /// <summary>
        /// On success the cached guild info on KMy is cleared before the message shows, so code
        /// reading KMy after this sees no guild; NOT_BELONG_TO_GUILD maps to 218 and unknown codes
        /// to 219.
        /// </summary>
        public void RPC_HS2C_GUILD_OUT_USER_SELF(ref HS_C_Packet.PKT_HS2C_GUILD_OUT_USER_SELF pkt)
        {
            switch ((HS_C_Packet.PKT_HS2C_GUILD_OUT_USER_SELF.Result)pkt.m_result)
            {
                case HS_C_Packet.PKT_HS2C_GUILD_OUT_USER_SELF.Result.SUCCESS:
                    {
                        KMonoSingletonGeneratable<KMy>.Instance.ClearGuildInfo();
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(217), null, null, false);
                        break;
                    }
                case HS_C_Packet.PKT_HS2C_GUILD_OUT_USER_SELF.Result.NOT_BELONG_TO_GUILD:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(218), null, null, false);
                        break;
                    }
                default:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(219), null, null, false);
                        break;
                    }
            }
        }
        /// <summary>
        /// No default case: NOT_SAME_GUILD and any unlisted code show nothing. Unlike leaving or
        /// deleting, success does not touch KMy's guild info.
        /// </summary>
        public void RPC_HS2C_GUILD_OUT_USER_KICK(ref HS_C_Packet.PKT_HS2C_GUILD_OUT_USER_KICK pkt)
        {
            switch ((HS_C_Packet.PKT_HS2C_GUILD_OUT_USER_KICK.Result)pkt.m_result)
            {
                case HS_C_Packet.PKT_HS2C_GUILD_OUT_USER_KICK.Result.SUCCESS:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(220), null, null, false);
                        break;
                    }

                case HS_C_Packet.PKT_HS2C_GUILD_OUT_USER_KICK.Result.IMPASSIBLE_KICK_ONWER:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(221), null, null, false);
                        break;
                    }

                case HS_C_Packet.PKT_HS2C_GUILD_OUT_USER_KICK.Result.NOT_OWNER:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(214), null, null, false);
                        break;
                    }

                case HS_C_Packet.PKT_HS2C_GUILD_OUT_USER_KICK.Result.NOT_SAME_GUILD:
                    {
                        // Ends without a message, same as an unlisted code.
                        break;
                    }

            }
        }
        /// <summary>
        /// On success the cached guild info is cleared first, as when leaving; ERROR_USER_COUNT
        /// maps to text 223 and unknown codes to 224.
        /// </summary>
        public void RPC_HS2C_GUILD_DELETE_GUILD(ref HS_C_Packet.PKT_HS2C_GUILD_DELETE_GUILD pkt)
        {
            switch ((HS_C_Packet.PKT_HS2C_GUILD_DELETE_GUILD.Result)pkt.m_result)
            {
                case HS_C_Packet.PKT_HS2C_GUILD_DELETE_GUILD.Result.SUCCESS:
                    {
                        KMonoSingletonGeneratable<KMy>.Instance.ClearGuildInfo();
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(222), null, null, false);
                        break;
                    }
                case HS_C_Packet.PKT_HS2C_GUILD_DELETE_GUILD.Result.NOT_OWNER:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(214), null, null, false);
                        break;
                    }

                case HS_C_Packet.PKT_HS2C_GUILD_DELETE_GUILD.Result.ERROR_USER_COUNT:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(223), null, null, false);
                        break;
                    }
                default:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(224), null, null, false);
                        break;
                    }
            }
        }
        /// <summary>
        /// Passes each guild to KGuildManager's recommended list; nothing here clears that list or
        /// touches the UI, which happens when RPC_HS2C_GUILD_RECOMMAND_LIST_END arrives.
        /// </summary>
        public void RPC_HS2C_GUILD_LIST(ref HS_C_Packet.PKT_HS2C_GUILD_LIST pkt)
        {
            for (int i = 0; i < pkt.m_guildInfo.Count; ++i)
            {
                KMonoSingletonGeneratable<KGuildManager>.Instance.AddRecommendGuildInfo(pkt.m_guildInfo[i]);
            }
        }

        /// <summary>
        /// Builds the guild window when none is open, otherwise redraws the open one. The explicit
        /// null comparison and the truth tests in other handlers both treat a destroyed Unity
        /// window as absent.
        /// </summary>
        public void RPC_HS2C_GUILD_RECOMMAND_LIST_END()
        {
            if (null == KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGuild();
            }
            else
            {
                KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.UpdateWindow();
            }
        }

        /// <summary>
        /// SUCCESS only redraws an open guild window and reads nothing from the packet beyond
        /// m_result; NOT_FOUND shows text 225, and any other code is ignored.
        /// </summary>
        public void RPC_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME(ref HS_C_Packet.PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME pkt)
        {
            switch ((HS_C_Packet.PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME.Result)pkt.m_result)
            {
                case HS_C_Packet.PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME.Result.SUCCESS:
                    {
                        if(KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow)
                        {
                            KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.UpdateWindow();
                        }
                        break;
                    }
                case HS_C_Packet.PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME.Result.NOT_FOUND:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(225), null, null, false);
                        break;
                    }
            }
        }

        public void RPC_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME(ref HS_C_Packet.PKT_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME pkt)
        {
        }

        /// <summary>
        /// Only SUCCESS has an effect, and only while the guild window exists: the intro is
        /// redrawn, then the whole window. Failures are silent.
        /// </summary>
        public void RPC_HS2C_GUILD_UPDATE_DESCRIPTION(ref HS_C_Packet.PKT_HS2C_GUILD_UPDATE_DESCRIPTION pkt)
        {
            HS_C_Packet.PKT_HS2C_GUILD_UPDATE_DESCRIPTION.Result result = (HS_C_Packet.PKT_HS2C_GUILD_UPDATE_DESCRIPTION.Result)pkt.m_result;
            if (result == HS_C_Packet.PKT_HS2C_GUILD_UPDATE_DESCRIPTION.Result.SUCCESS)
            {
                if (KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.UpdateGuildIntro();
                    KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.UpdateWindow();                    
                }
            }        
        }
        /// <summary>
        /// Same pattern as the description handler, with the notice redrawn before the window.
        /// </summary>
        public void RPC_HS2C_GUILD_UPDATE_NOTICE(ref HS_C_Packet.PKT_HS2C_GUILD_UPDATE_NOTICE pkt)
        {
            HS_C_Packet.PKT_HS2C_GUILD_UPDATE_NOTICE.Result result = (HS_C_Packet.PKT_HS2C_GUILD_UPDATE_NOTICE.Result)pkt.m_result;
            if (result == HS_C_Packet.PKT_HS2C_GUILD_UPDATE_NOTICE.Result.SUCCESS)
            {
                if (KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.UpdateGuildNotice();
                    KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.UpdateWindow();
                }
            }
        }

        /// <summary>
        /// Only three codes get a reaction; any other result is ignored.
        /// </summary>
        public void RPC_HS2C_ENTER_GUILD_DUNGEON(ref HS_C_Packet.PKT_HS2C_ENTER_GUILD_DUNGEON pkt)
        {
            HS_C_Packet.PKT_HS2C_ENTER_GUILD_DUNGEON.Result result = (HS_C_Packet.PKT_HS2C_ENTER_GUILD_DUNGEON.Result)pkt.m_result;
            switch (result)
            {
                case HS_C_Packet.PKT_HS2C_ENTER_GUILD_DUNGEON.Result.NOT_EXISTS_DUNGEON:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(254), null, null, false);
                    break;
                // Closes the rank, dungeon and guild windows, each only if open, before text 261
                // is shown, so the message box is the only guild screen left.
                case HS_C_Packet.PKT_HS2C_ENTER_GUILD_DUNGEON.Result.NOT_SAME_GUILD:
                    if (KMonoSingletonGeneratable<KGUI>.Instance.GuildRankWindow)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.GuildRankWindow.Close();
                    }
                    if (KMonoSingletonGeneratable<KGUI>.Instance.GuildDungeonWindow)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.GuildDungeonWindow.Close();
                    }
                    if (KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.Close();
                    }
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(261), null, null, false);
                    break;
                // The enter sound plays, the dungeon window and then the guild window are popped
                // by type, and only then is the scene change requested.
                case HS_C_Packet.PKT_HS2C_ENTER_GUILD_DUNGEON.Result.SUCCESS:
                    KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_enter");
                    KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KGuildDungeonWindow));
                    KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KGuildWindow));
                    KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.GUILDDUNGEON);
                    break;
            }
        }
        /// <summary>
        /// On success the reward piece type and count are stored on KMy first, then the dungeon
        /// manager is asked to move to its RESULT state; failures change nothing.
        /// </summary>
        public void RPC_HS2C_LEAVE_GUILD_DUNGEON(ref HS_C_Packet.PKT_HS2C_LEAVE_GUILD_DUNGEON pkt)
        {
            HS_C_Packet.PKT_HS2C_LEAVE_GUILD_DUNGEON.Result result = (HS_C_Packet.PKT_HS2C_LEAVE_GUILD_DUNGEON.Result)pkt.m_result;
            if (result == HS_C_Packet.PKT_HS2C_LEAVE_GUILD_DUNGEON.Result.SUCCESS)
            {
                KMonoSingletonGeneratable<KMy>.Instance.m_gainPieceType = pkt.m_gainPieceType;
                KMonoSingletonGeneratable<KMy>.Instance.m_gainPieceCount = pkt.m_gainPieceCount;
                KMonoSingletonGeneratable<KGuildDungeonManager>.Instance.SetNextState(eGUILDDUNGEON_STATE.RESULT);
            }
        }
        /// <summary>
        /// Hands the dungeon info to KMy as received; unlike the open, close and point handlers, it
        /// does not redraw the guild window.
        /// </summary>
        public void RPC_HS2C_GUILD_MY_GUILD_DUNGEON_INFO(ref HS_C_Packet.PKT_HS2C_GUILD_MY_GUILD_DUNGEON_INFO pkt)
        {
            KMonoSingletonGeneratable<KMy>.Instance.SetMyGuildDungeonInfo(pkt.m_dungeonInfo);
        }
        /// <summary>
        /// The toast with text 252 only appears when the guild window is open, because it sits
        /// inside the same check as the redraw.
        /// </summary>
        public void RPC_HS2C_OPEN_GUILD_DUNGEON(ref HS_C_Packet.PKT_HS2C_OPEN_GUILD_DUNGEON pkt)
        {
            HS_C_Packet.PKT_HS2C_OPEN_GUILD_DUNGEON.Result result = (HS_C_Packet.PKT_HS2C_OPEN_GUILD_DUNGEON.Result)pkt.m_result;
            if(result == HS_C_Packet.PKT_HS2C_OPEN_GUILD_DUNGEON.Result.SUCCESS)
            {
                if (KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.UpdateWindow();
                    KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(string.Empty, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(252));
                }
            }
        }
        /// <summary>
        /// Acts only when the closed dungeon id equals the instance world id cached on KMy; then
        /// points and status are zeroed and an open guild window is redrawn. A close for any other
        /// dungeon is ignored.
        /// </summary>
        public void RPC_HS2C_CLOSE_GUILD_DUNGEON(ref HS_C_Packet.PKT_HS2C_CLOSE_GUILD_DUNGEON pkt)
        {
            if (KMonoSingletonGeneratable<KMy>.Instance.MyGuildDungeonInfo.m_instanceInfo.m_instanceWorldId == pkt.m_guildDungeonId)
            {
                KMonoSingletonGeneratable<KMy>.Instance.MyGuildDungeonInfo.m_dungeonPoint = 0;
                KMonoSingletonGeneratable<KMy>.Instance.MyGuildDungeonInfo.m_dungeonStatus = 0;
                if (KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.UpdateWindow();
                }
            }
        }
        /// <summary>
        /// Success copies the guild's new dungeon point and the member's remaining action point
        /// from the packet, then shows text 250 formatted with the donated amount and redraws an
        /// open guild window.
        /// </summary>
        public void RPC_HS2C_GUILD_DONATION_POINT(ref HS_C_Packet.PKT_HS2C_GUILD_DONATION_POINT pkt)
        {
            HS_C_Packet.PKT_HS2C_GUILD_DONATION_POINT.Result result = (HS_C_Packet.PKT_HS2C_GUILD_DONATION_POINT.Result)pkt.m_result;

            switch (result)
            {
                case HS_C_Packet.PKT_HS2C_GUILD_DONATION_POINT.Result.SUCCESS:
                    KMonoSingletonGeneratable<KMy>.Instance.MyGuildDungeonInfo.m_dungeonPoint = pkt.m_guildCurrentPoint;
                    KMonoSingletonGeneratable<KMy>.Instance.MyGuildBaseInfo.m_actionPoint = pkt.m_currPoint;

                    string text = KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(250), pkt.m_donationPoint);

                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), text, null, null, false);

                    if (KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.UpdateWindow();
                    }
                    break;
                case HS_C_Packet.PKT_HS2C_GUILD_DONATION_POINT.Result.NOT_MEMBER:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(248), null, null, false);
                    break;
                // NOT_MEMBER shows 248 and NOT_ENUGHT_POINT shows 253; anything else, including
                // unknown codes, shows 249.
                case HS_C_Packet.PKT_HS2C_GUILD_DONATION_POINT.Result.NOT_ENUGHT_POINT:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(253), null, null, false);
                    break;
                default:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(249), null, null, false);
                    break;
            }
        }
        /// <summary>
        /// Passes a single holy item to KMy without clearing the others, then redraws an open guild
        /// window.
        /// </summary>
        public void RPC_HS2C_GUILD_HOLY_ITEM(ref HS_C_Packet.PKT_HS2C_GUILD_HOLY_ITEM pkt)
        {
            KMonoSingletonGeneratable<KMy>.Instance.SetGuildHolyItemInfo(pkt.m_guildHolyItem);
            if (KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.UpdateWindow();
            }
        }
        /// <summary>
        /// Rebuilds the whole holy item set: the list is cleared first so items absent from this
        /// packet do not linger, then each entry goes through the same setter the single-item
        /// handler uses. No window is redrawn.
        /// </summary>
        public void RPC_HS2C_GUILD_HOLY_ITEM_INFO(ref HS_C_Packet.PKT_HS2C_GUILD_HOLY_ITEM_INFO pkt)
        {
            KMonoSingletonGeneratable<KMy>.Instance.m_guildHolyItems.Clear();
            for (int i = 0; i < pkt.m_guildHolyItems.Count; ++i)
            {
                TypeDefine.W2GuildHolyItem holyItem = pkt.m_guildHolyItems[i];
                KMonoSingletonGeneratable<KMy>.Instance.SetGuildHolyItemInfo(holyItem);
            }
        }
        /// <summary>
        /// Overwrites the cached dungeon point with the packet's remaining value, replacing
        /// whatever an earlier donation reply stored.
        /// </summary>
        public void RPC_HS2C_GUILD_NOTICE_DUNGEON_POINT(ref HS_C_Packet.PKT_HS2C_GUILD_NOTICE_DUNGEON_POINT pkt)
        {
            KMonoSingletonGeneratable<KMy>.Instance.MyGuildDungeonInfo.m_dungeonPoint = pkt.m_remainPoint;
            if (KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.UpdateWindow();
            }
        }

        /// <summary>
        /// Resets the sequence counter and drops both cipher modules before base initialization, so
        /// after a reconnect numbering starts from 1 again and packets go out as written until
        /// modules are set.
        /// </summary>
        public override bool Initialize(string address, ushort port)
        {
            m_sequenceNumber = 0;
            m_encryptModule = null;
            m_decryptModule = null;
            return base.Initialize(address, port);
        }

        /// <summary>
        /// Interlocked.Increment makes the step atomic if several threads send, and the first
        /// packet after Initialize gets 1 because the counter starts at 0.
        /// </summary>
        protected override void InitializePacket(ref PacketWriter ar)
        {
            uint sequenceOrder = (uint)Interlocked.Increment(ref m_sequenceNumber);
            ar.Write(sequenceOrder);
        }

        /// <summary>
        /// Nothing is appended after the body.
        /// </summary>
        protected override void FinalizePacket(ref PacketWriter ar)
        {}

        /// <summary>
        /// Encrypts in place from just past the NetHeader to the end of the written data, leaving
        /// the header readable; with no module set the packet goes out as written. Example: a
        /// 40-byte packet with an 8-byte header encrypts 32 bytes starting at Offset + 8.
        /// </summary>
        protected override void EncryptPacket(ref PacketWriter ar)
        {
            if (m_encryptModule == null)
            {
                return;
            }
            
            int reservedSize = NetHeader.GetSizeOf();
            m_encryptModule.Encrypt(
                ref ar.GetBuffer.m_buffer, ref ar.GetBuffer.m_buffer,
                ar.GetBuffer.Offset + reservedSize, ar.GetBuffer.m_length - reservedSize);
        }
        protected override void DecryptPacket(byte[] buffer, int size)
        {
            if (m_decryptModule == null)
            {
                return;
            }

            // Decrypts in place after the header; no buffer offset is added here because the
            // received buffer starts at the header, which the reader in OnRecvMessage also
            // assumes.
            int reservedSize = NetHeader.GetSizeOf();
            m_decryptModule.Decrypt(
                ref buffer, ref buffer,
                reservedSize, size - reservedSize);
        }

        /// <summary>
        /// Returning false rejects a message whose id is out of range; every other path returns
        /// true, including transaction replies with no matching task.
        /// </summary>
        protected override bool OnRecvMessage(byte[] buffer, int size)
        {
            PacketReader ar = new PacketReader(ref buffer, NetHeader.GetSizeOf(), size);

            ushort protocol = 0;
            ar.Read(out protocol);

            ushort messageID = 0;
            ar.Read(out messageID);

            // The id is unsigned, so the first test only catches 0; ids 1 to 11041 pass, and 11042
            // or more are rejected.
            if (0 >= messageID || 11042 <= messageID)
            {
                return false;
            }

            if (1 == protocol)
            {
                int transactionID = 0;
                ar.Read(out transactionID);

                // While the manager's m_checker is set, transaction replies are consumed without
                // running any task.
                if(Singleton<TransactionTaskManager>.Instance.m_checker) return true;
                
                TransactionTask task = Singleton<TransactionTaskManager>.Instance.GetTask(transactionID);
                // An unknown transaction id yields no task, and the message is dropped.
                if(null != task)
                {
                    // Only a task that reports ER_Done is finished: Success, then Close, then the
                    // manager advances to its next task; any other result leaves the task
                    // registered.
                    if(ETransactionResult.ER_Done == task.Execute(messageID, ref ar))
                    {
                        task.Success();
                        task.Close();
                        Singleton<TransactionTaskManager>.Instance.Next();
                    }
                }
            }
            else
            {
                // The reader is passed positioned after the message id, so the receiver reads the
                // body directly.
                m_receiver.Invoke(messageID, ar);
            }
            return true;
        }
    }
}
