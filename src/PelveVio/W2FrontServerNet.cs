/*
 * Runs the client's connection to the front server on top of TcpNetManager: it stamps every
 * outgoing packet with a sequence number, encrypts and decrypts packet bodies once a cipher key
 * has arrived, and routes incoming packets either to a pending transaction task or through
 * FR_C_Receiver to the RPC_ handlers below. Until RPC_FR2C_CIPHER_KEY sets both Arc4 modules,
 * packets travel unencrypted, and the authentication task is created only after that. The handlers
 * drive the login flow through shared singletons such as KGUI, KNetwork and TalreLorDataManager.
 */
namespace PelveVio
{
    using FR_C_Packet;
    using System;
    using System.Threading;
    using UnityEngine;

    public class W2FrontServerNet : TcpNetManager, FR_C_ReceiveHandle
    {
        /// <summary>
        /// One Arc4 instance per direction, both built from the same key, so the keystream for
        /// outgoing packets advances independently of the one for incoming packets; both stay null
        /// until the cipher key packet arrives.
        /// </summary>
        private Arc4 m_decryptModule;
        private FR_C_Receiver m_receiver;
        private Arc4 m_encryptModule;
        /// <summary>
        /// Incremented through Interlocked in InitializePacket, so packets built on different
        /// threads, such as the delayed ping from the thread pool, still get distinct numbers.
        /// </summary>
        protected volatile int m_sequenceNumber;

        public W2FrontServerNet()
        {
            // The receiver keeps this object as its FR_C_ReceiveHandle, so decoded server packets
            // come back to the RPC_ methods here.
            this.m_receiver = new FR_C_Receiver(this);
        }

        protected override void DecryptPacket(byte[] buffer, int size)
        {
            // A null module means no key has arrived yet, and the buffer is left unchanged.
            if (this.m_decryptModule != null)
            {
                int sizeOf = NetHeader.GetSizeOf();
                // Decrypts in place and leaves the NetHeader clear: with a header of H bytes and a
                // 100-byte packet, bytes H through 99 are decrypted.
                this.m_decryptModule.Decrypt(ref buffer, ref buffer, sizeOf, size - sizeOf);
            }
        }

        protected override void EncryptPacket(ref PacketWriter ar)
        {
            if (this.m_encryptModule != null)
            {
                int sizeOf = NetHeader.GetSizeOf();
                // Encrypts in place starting at the buffer's own offset plus the header size, so
                // only the body after the NetHeader is transformed, mirroring DecryptPacket.
                this.m_encryptModule.Encrypt(ref ar.GetBuffer.m_buffer, ref ar.GetBuffer.m_buffer, ar.GetBuffer.Offset + sizeOf, ar.GetBuffer.m_length - sizeOf);
            }
        }

        protected override void FinalizePacket(ref PacketWriter ar)
        {
        }

        public override bool Initialize(string address, ushort port)
        {
            // Resets the counter before connecting so the first packet of each connection is
            // numbered 1, because Interlocked.Increment returns the value after the increment.
            this.m_sequenceNumber = 0;
            return base.Initialize(address, port);
        }

        protected override void InitializePacket(ref PacketWriter ar)
        {
            uint value = (uint) Interlocked.Increment(ref this.m_sequenceNumber);
            // Written as a uint; once the int counter passes int.MaxValue it wraps negative, and
            // the cast turns it into 2147483648 and upward.
            ar.Write(value);
        }

        protected override bool OnRecvMessage(byte[] buffer, int size)
        {
            // Reading starts after the NetHeader, so the first two ushorts are the message type
            // and the packet id.
            PacketReader reader = new PacketReader(ref buffer, NetHeader.GetSizeOf(), size);
            ushort messageType = 0;
            reader.Read(out messageType);
            ushort packetId = 0;
            reader.Read(out packetId);
            // Only ids 1 through 1007 (0x3EF) are accepted; 0 or anything from 1008 up returns
            // false without dispatching.
            if ((packetId <= 0) || (packetId >= 0x3f0))
            {
                return false;
            }
            // Message type 1 marks a reply to a transaction: an int task id follows, and the
            // matching task consumes the rest of the packet.
            if (messageType == 1)
            {
                int taskId;
                reader.Read(out taskId);
                TransactionTask task = Singleton<TransactionTaskManager>.Instance.GetTask(taskId);
                // A missing task, or one whose Execute does not return ER_Done, is left as it is;
                // only ER_Done marks it successful, closes it and lets the manager move on to the
                // next task.
                if ((task != null) && (task.Execute(packetId, ref reader) == ETransactionResult.ER_Done))
                {
                    task.Success();
                    task.Close();
                    Singleton<TransactionTaskManager>.Instance.Next();
                }
            }
            else
            {
                // Every other message type is handed to the receiver together with the packet id
                // and the reader positioned just after it.
                this.m_receiver.Invoke(packetId, reader);
            }
            return true;
        }

        public void RPC_FR2C_ACCOUNT_LINKED_IOS(ref PKT_FR2C_ACCOUNT_LINKED_IOS pkt)
        {
            // Only SUCCESS is acted on; other results leave the UI unchanged. A clause check of 1
            // opens the server UI and anything else the agreement UI, and the server group id and
            // the link flag are then saved.
            switch ((PKT_FR2C_ACCOUNT_LINKED_IOS.Result) pkt.m_result)
            {
                case PKT_FR2C_ACCOUNT_LINKED_IOS.Result.SUCCESS:
                    if (pkt.m_clauseCheck == 1)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIServer();
                    }
                    else
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIAgreement();
                    }
                    KMonoSingletonGeneratable<TalreLorDataManager>.Instance.m_serverGroupID = pkt.m_serverGroupId;
                    KMonoSingletonGeneratable<KSettingManager>.Instance.IsLinkGameCenter = true;
                    break;
            }
        }

        public void RPC_FR2C_ACCOUNT_LINKED_IOS_NEW(ref PKT_FR2C_ACCOUNT_LINKED_IOS_NEW pkt)
        {
            // Names the value with the older packet's Result enum, and on success stores the
            // m_isInspectIos flag in place of a server group id.
            switch ((PKT_FR2C_ACCOUNT_LINKED_IOS.Result) pkt.m_result)
            {
                case PKT_FR2C_ACCOUNT_LINKED_IOS.Result.SUCCESS:
                    if (pkt.m_clauseCheck == 1)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIServer();
                    }
                    else
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIAgreement();
                    }
                    KMonoSingletonGeneratable<TalreLorDataManager>.Instance.m_isInspectIos = pkt.m_isInspectIos;
                    KMonoSingletonGeneratable<KSettingManager>.Instance.IsLinkGameCenter = true;
                    break;
            }
        }

        public void RPC_FR2C_AUTH_CHECK(ref PKT_FR2C_AUTH_CHECK pkt)
        {
            // 6 is HAVE_DEVICE_INFO: the player is asked whether to link, with OK sending
            // REQ_LINK_GAMECENTER and Cancel sending REQ_NOTLINK_GAMECENTER.
            if (pkt.m_result == 6)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(0xf4), delegate (GameObject sender) {
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LINK_GAMECENTER();
                }, delegate (GameObject sender) {
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_NOTLINK_GAMECENTER();
                }, false);
            }
            else
            {
                // Every other result value lands here, where a clause check of 1 goes straight to
                // the server UI and anything else to the agreement UI.
                if (pkt.m_clauseCheck == 1)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.CreateUIServer();
                }
                else
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.CreateUIAgreement();
                }
                KMonoSingletonGeneratable<TalreLorDataManager>.Instance.m_serverGroupID = pkt.m_serverGroupId;
            }
        }

        public void RPC_FR2C_AUTH_CHECK_NEW(ref PKT_FR2C_AUTH_CHECK_NEW pkt)
        {
            // Same flow as RPC_FR2C_AUTH_CHECK, except that the non-6 path stores m_isInspectIos
            // rather than the server group id.
            if (pkt.m_result == 6)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(0xf4), delegate (GameObject sender) {
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LINK_GAMECENTER();
                }, delegate (GameObject sender) {
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_NOTLINK_GAMECENTER();
                }, false);
            }
            else
            {
                if (pkt.m_clauseCheck == 1)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.CreateUIServer();
                }
                else
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.CreateUIAgreement();
                }
                KMonoSingletonGeneratable<TalreLorDataManager>.Instance.m_isInspectIos = pkt.m_isInspectIos;
            }
        }

        public void RPC_FR2C_CHECK_VERSION(ref PKT_FR2C_CHECK_VERSION pkt)
        {
        }

        public void RPC_FR2C_CIPHER_KEY(ref PKT_FR2C_CIPHER_KEY pkt)
        {
            // The special key at the server-chosen index decrypts a copied array of the
            // transmitted key bytes, and that plaintext seeds both packet ciphers, so every later
            // packet body is encrypted.
            byte[] key = Arc4SpecialKey.Get(pkt.m_specialkeyIndex);
            Arc4 arc = new Arc4(ref key, Arc4SpecialKey.size);
            byte[] array = pkt.m_cipherKey.ToArray();
            arc.Decrypt(ref array, ref array, 0, pkt.m_cipherKey.Count);
            this.m_encryptModule = new Arc4(ref array, pkt.m_cipherKey.Count);
            this.m_decryptModule = new Arc4(ref array, pkt.m_cipherKey.Count);
            KMonoSingletonGeneratable<KSceneManager>.Instance.StopConnectMsg();
            // Created with task id 1 once the ciphers are in place, using the configured PID, the
            // current Google Play account and the device's unique identifier.
            AuthCheckTask task = new AuthCheckTask(1, KMonoSingletonGeneratable<KConfig>.Instance.m_PID, SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.currentAccount, SystemInfo.deviceUniqueIdentifier);
            KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("ANDROID!", new object[0]));
            KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("PID = {0}", KMonoSingletonGeneratable<KConfig>.Instance.m_PID));
            KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("GoogleCurrent = {0}", SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.currentAccount));
            KMonoSingletonGeneratable<KSceneManager>.Instance.StartEnterWorldMsg();
        }

        public void RPC_FR2C_CLAUSE_CHECK(ref PKT_FR2C_CLAUSE_CHECK pkt)
        {
            // Only result 0 moves on to the server UI; other results do nothing here.
            if (pkt.m_result == 0)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.CreateUIServer();
            }
        }

        public void RPC_FR2C_DELETE_GUEST_INFO(ref PKT_FR2C_DELETE_GUEST_INFO pkt)
        {
            switch (pkt.m_result)
            {
                // Result 0 starts a new iOS auth task with id 2, built from the user's cached
                // player id, public key URL, signature, salt and timestamp plus the device id.
                case 0:
                {
                    AuthCheckIOSTask task = new AuthCheckIOSTask(2, GameCenterManager.Player.Alias, KMonoSingletonGeneratable<KMy>.Instance.User.m_PID, KMonoSingletonGeneratable<KMy>.Instance.User.m_publicKeyUrl, KMonoSingletonGeneratable<KMy>.Instance.User.m_signature, KMonoSingletonGeneratable<KMy>.Instance.User.m_salt, KMonoSingletonGeneratable<KMy>.Instance.User.m_timestamp, SystemInfo.deviceUniqueIdentifier);
                    break;
                }
            }
        }

        public void RPC_FR2C_ENTER_W2_WORLD(ref PKT_FR2C_ENTER_W2_WORLD pkt)
        {
            // On success the front server connection is closed before the host connection is
            // opened.
            switch ((PKT_FR2C_ENTER_W2_WORLD.Result) pkt.m_result)
            {
                case PKT_FR2C_ENTER_W2_WORLD.Result.SUCCESS:
                    KMonoSingletonGeneratable<KNetwork>.Instance.DisconnectFrontServer();
                    KMonoSingletonGeneratable<KNetwork>.Instance.ConnectHost();
                    break;

                case PKT_FR2C_ENTER_W2_WORLD.Result.AUTH_FAIL:
                {
                    KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("RPC_FR2C_ENTER_W2_WORLD = AUTH_FAIL");
                    // Assumes the current scene is a KTitleScene, since the cast throws
                    // InvalidCastException otherwise; it then moves the title scene to guest
                    // authentication.
                    KTitleScene currentScene = (KTitleScene) KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentScene();
                    currentScene.SetNextSate(eTITLE_STATE.AUTHBYGUEST);
                    break;
                }
                case PKT_FR2C_ENTER_W2_WORLD.Result.SERVER_FULL:
                    // A full server only shows a message and keeps the front connection open,
                    // unlike the default case, which disconnects.
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(0x6b), null, null, false);
                    break;

                default:
                    KMonoSingletonGeneratable<KNetwork>.Instance.DisconnectFrontServer();
                    break;
            }
        }

        public void RPC_FR2C_PONG(ref PKT_FR2C_PONG pkt)
        {
            // The reply value is ignored; a pool thread waits 1000 ms and sends the next ping, so
            // the ping and pong cycle repeats about once a second without blocking the caller.
            ThreadPool.QueueUserWorkItem(delegate (object state) {
                Thread.Sleep(0x3e8);
                this.Send(new SND_C2FR_PING(0));
            });
        }

        public void RPC_FR2C_SERVER_STATUS(ref PKT_FR2C_SERVER_STATUS pkt)
        {
            // Shows the server's text and quits the app when the message is confirmed with OK.
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KString.Format(pkt.m_contens, new object[0]), delegate (GameObject sender) {
                KMonoSingleton<KApp>.Instance.Quit();
            }, null, false);
        }

        public void RPC_FR2C_SESSION_KICKED(ref PKT_FR2C_SESSION_KICKED pkt)
        {
            switch ((PKT_FR2C_SESSION_KICKED.Result) pkt.m_kickCode)
            {
                // Each handled code shows a localized message and quits on OK, except LOW_VERSION,
                // which calls AppUpdate instead; CHECKING_SERVER and UNKNOWN_VERSION match no case
                // and show nothing.
                case PKT_FR2C_SESSION_KICKED.Result.SERVER_FULL:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(0x6a), delegate (GameObject sender) {
                        KMonoSingleton<KApp>.Instance.Quit();
                    }, null, false);
                    break;

                case PKT_FR2C_SESSION_KICKED.Result.NO_MORE_CREATE_ACCOUNT:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(0x6b), delegate (GameObject sender) {
                        KMonoSingleton<KApp>.Instance.Quit();
                    }, null, false);
                    break;

                case PKT_FR2C_SESSION_KICKED.Result.BLOCKED_PLAYER:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(0x6c), delegate (GameObject sender) {
                        KMonoSingleton<KApp>.Instance.Quit();
                    }, null, false);
                    break;

                case PKT_FR2C_SESSION_KICKED.Result.LOW_VERSION:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(0x6d), delegate (GameObject sender) {
                        KMonoSingleton<KApp>.Instance.AppUpdate();
                    }, null, false);
                    break;
            }
        }

        public void RPC_FR2C_W2_SERVER_INFO(ref PKT_FR2C_W2_SERVER_INFO pkt)
        {
            // Re-keys each obscured value type with m_optKey, cast to that type's key width; the
            // byte cast keeps only the low 8 bits, so 0x1234 becomes 0x34.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredLong.SetNewCryptoKey((long) pkt.m_optKey);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredInt.SetNewCryptoKey(pkt.m_optKey);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredBool.SetNewCryptoKey((byte) pkt.m_optKey);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredLong.SetNewCryptoKey((long) pkt.m_optKey);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredULong.SetNewCryptoKey((ulong) pkt.m_optKey);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat.SetNewCryptoKey(pkt.m_optKey);
            // Stores the host endpoint, key, account id and room index on KNetwork; the port is
            // narrowed to ushort, keeping its low 16 bits.
            KMonoSingletonGeneratable<KNetwork>.Instance.hostServerIP = pkt.m_ip;
            KMonoSingletonGeneratable<KNetwork>.Instance.hostServerPort = (ushort) pkt.m_port;
            KMonoSingletonGeneratable<KNetwork>.Instance.otpKey = pkt.m_optKey;
            KMonoSingletonGeneratable<KNetwork>.Instance.accountId = pkt.m_accountID;
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostRoomId = pkt.m_hostRoomIndex;
            KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("ip = {0}", pkt.m_ip));
            KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("port = {0}", pkt.m_port));
            // The QA override replaces the IP after it has been logged, so the debug log shows the
            // server-sent address rather than the one actually stored.
            if (KMonoSingletonGeneratable<KConfig>.Instance.m_targetServer == KConfig.eBUILD_TYPE.QA)
            {
                KMonoSingletonGeneratable<KNetwork>.Instance.hostServerIP = "203.0.113.10";
            }
        }
    }
}
