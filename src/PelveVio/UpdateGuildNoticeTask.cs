/*
 * Sends new guild notice text and relays the server's answer. The constructor stores the text and
 * calls Next on the manager. Start sends Id with the text only when its argument matches
 * StartCode, after base.Start. Execute waits for protocol 11029.
 */
namespace PelveVio
{
    public class UpdateGuildNoticeTask : TransactionTask
    {
        private string m_notice;
        public UpdateGuildNoticeTask(string notice)
                : base(6000)
        {
            m_notice = notice;
            SetName(GetType().Name);
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
            {
                return;
            }

            base.Start(DoNotCallThisFunction);
            // The notice goes out as stored, with no length or null check here.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GUILD_UPDATE_NOTICE(Id, m_notice));
        }

        public override void Success()
        {
            base.Success();
        }

        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            switch (protocol)
            {
                case 11029:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GUILD_UPDATE_NOTICE(ref reader);
                    // The parsed 11029 reply is handed to m_hostNet and ER_Done is returned.
                    return HANDLE_HS2C_GUILD_UPDATE_NOTICE(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GUILD_UPDATE_NOTICE(ref HS_C_Packet.PKT_HS2C_GUILD_UPDATE_NOTICE pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GUILD_UPDATE_NOTICE(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
