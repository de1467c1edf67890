/*
 * Sends a join-waiting request for one guild id and relays the server's answer. The constructor
 * keeps the id and calls Next on the manager. Start checks the StartCode, runs base.Start and
 * sends Id with the guild id. Execute returns ER_Progress for other protocols.
 */
namespace PelveVio
{
    public class GuildJoinWatingTask : TransactionTask
    {
        private ulong m_guildId;

        public GuildJoinWatingTask(ulong guildId)
                : base(6000)
        {
            m_guildId = guildId;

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
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GUILD_JOIN_WAITING(Id, m_guildId));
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
                // Protocol 11010 is the only one parsed; its packet goes to m_hostNet and the
                // handler returns ER_Done.
                case 11010:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GUILD_JOIN_WAITING(ref reader);
                    return HANDLE_HS2C_GUILD_JOIN_WAITING(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GUILD_JOIN_WAITING(ref HS_C_Packet.PKT_HS2C_GUILD_JOIN_WAITING pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GUILD_JOIN_WAITING(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
