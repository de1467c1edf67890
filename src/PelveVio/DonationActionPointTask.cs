/*
 * Carries one integer amount to a guild donation request and relays the answer. The constructor
 * stores the amount and calls Next on the manager. Start sends the task Id and the amount only
 * when its argument matches StartCode. Execute returns ER_Progress until protocol 11031 arrives,
 * then parses the reply, hands it to m_hostNet and returns ER_Done.
 */
namespace PelveVio
{
    class DonationActionPointTask : TransactionTask
    {
        private int m_donationActionPoint;

        public DonationActionPointTask(int donationActionPoint)
                : base(6000)
        {
            // The amount is stored exactly as passed and no range check is made, so zero or a
            // negative number reaches the request unchanged.
            m_donationActionPoint = donationActionPoint;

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
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GUILD_DONATION_POINT(Id, m_donationActionPoint));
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
                case 11031:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GUILD_DONATION_POINT(ref reader);
                    return HANDLE_HS2C_GUILD_DONATION_POINT(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GUILD_DONATION_POINT(ref HS_C_Packet.PKT_HS2C_GUILD_DONATION_POINT pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GUILD_DONATION_POINT(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
