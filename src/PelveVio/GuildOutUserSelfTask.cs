/*
 * Sends a guild leave request holding only the task Id and relays the reply. The constructor names
 * the task and calls Next on the manager. Start proceeds only when given StartCode. Execute keeps
 * the task in progress until 11014 arrives.
 */
namespace PelveVio
{
    public class GuildOutUserSelfTask : TransactionTask
    {
        public GuildOutUserSelfTask()
                : base(6000)
        {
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
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GUILD_OUT_USER_SELF(Id));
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
                case 11014:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GUILD_OUT_USER_SELF(ref reader);
                    // The 11014 reply is parsed from the reader, forwarded to m_hostNet, and
                    // ER_Done is returned.
                    return HANDLE_HS2C_GUILD_OUT_USER_SELF(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GUILD_OUT_USER_SELF(ref HS_C_Packet.PKT_HS2C_GUILD_OUT_USER_SELF pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GUILD_OUT_USER_SELF(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
