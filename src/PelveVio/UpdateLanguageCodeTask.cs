/*
 * Sends an update-language-code request with an int code and completes when the matching reply has
 * been forwarded to m_hostNet's RPC handler. Unlike the other tasks, its Success also calls KApp's
 * Quit when the current scene type is LOBBY. That makes this the only task whose completion can
 * end the application.
 */
using UnityEngine;

namespace PelveVio
{
    public class UpdateLanguageCodeTask : TransactionTask
    {
        int m_languageCode;
        public UpdateLanguageCodeTask(int languageCode) : base(6000)
        {
            // The code is stored before SetName and Next(), so it is ready before the manager is
            // notified.
            m_languageCode = languageCode;
            SetName(this.GetType().Name);
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
            base.Start(DoNotCallThisFunction);
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_UPDATE_LANGUAGE_CODE(Id, m_languageCode));
        }
        public override void Success()
        { 
            base.Success();
            // base.Success runs first, then the scene check. In any scene other than LOBBY,
            // success has no extra effect.
            if(KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY)
			{
				KMonoSingleton<KApp>.Instance.Quit();
            }
        }
        public override void Error()
        { 
        }
        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            switch(protocol)
            {
            case HS_C_Packet.PKT_HS2C_UPDATE_LANGUAGE_CODE.Id:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_UPDATE_LANGUAGE_CODE(ref reader);
                    return HANDLE_HS2C_UPDATE_LANGUAGE_CODE(ref pkt);
                }
            }
            // Replies with other protocol ids leave the task pending.
            return ETransactionResult.ER_Progress;
        }
        public ETransactionResult HANDLE_HS2C_UPDATE_LANGUAGE_CODE(ref HS_C_Packet.PKT_HS2C_UPDATE_LANGUAGE_CODE pkt)
        {
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_UPDATE_LANGUAGE_CODE(ref pkt);
			            return ETransactionResult.ER_Done;
        }
    }
}
