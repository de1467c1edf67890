/*
 * Asks to enter a guild dungeon by id and level, then relays the server's answer. The constructor
 * keeps both values and calls Next on the manager. Start checks the StartCode, runs base.Start and
 * sends Id, dungeon id and level. Execute ignores other protocols with ER_Progress and, on 11033,
 * parses the reply and passes it to m_hostNet.
 */
namespace PelveVio
{
    class EnterGuildDungeonTask : TransactionTask
    {
        private ulong m_dungeonId;

        private int m_dungeonLevel;

        public EnterGuildDungeonTask(ulong dungeonId, int dungeonLevel)
                : base(6000)
        {
            m_dungeonId = dungeonId;
            m_dungeonLevel = dungeonLevel;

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
            // The values go out in constructor order, id then level; for example (7, 3) sends Id,
            // 7, 3.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_ENTER_GUILD_DUNGEON(Id, m_dungeonId, m_dungeonLevel));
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
                case 11033:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_ENTER_GUILD_DUNGEON(ref reader);
                    return HANDLER_HS2C_ENTER_GUILD_DUNGEON(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        /// <summary>
        /// Unlike most handlers shown, this one is private, so only Execute can reach it.
        /// </summary>
        private ETransactionResult HANDLER_HS2C_ENTER_GUILD_DUNGEON(ref HS_C_Packet.PKT_HS2C_ENTER_GUILD_DUNGEON pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_ENTER_GUILD_DUNGEON(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
