/*
 * Sends a kick request naming one hero id and relays the server's answer. The constructor stores
 * the id and calls Next on the manager. Start sends Id and the id only when its argument matches
 * StartCode, after base.Start. Execute waits for 11016.
 */
namespace PelveVio
{
    public class GuildOutUserKickTask : TransactionTask
    {
        private ulong m_kickHeroId;

        public GuildOutUserKickTask(ulong kickHeroId)
                : base(6000)
        {
            // The id is stored as given; no check against zero or the caller's own id is made.
            m_kickHeroId = kickHeroId;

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
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GUILD_OUT_USER_KICK(Id, m_kickHeroId));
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
                case 11016:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GUILD_OUT_USER_KICK(ref reader);
                    // Parsing happens only here; the reply goes to m_hostNet and ER_Done is
                    // returned.
                    return HANDLE_HS2C_GUILD_OUT_USER_KICK(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GUILD_OUT_USER_KICK(ref HS_C_Packet.PKT_HS2C_GUILD_OUT_USER_KICK pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GUILD_OUT_USER_KICK(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
