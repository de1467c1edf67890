/*
 * Client requests to the host server, each wrapped in its own TransactionTask subclass that sends
 * a request and then waits for one matching reply. Each constructor stores the request arguments,
 * names the task after its runtime type and then calls TransactionTaskManager.Instance.Next().
 * Start runs the base Start and sends the request packet through KNetwork.Instance.m_hostNet,
 * tagged with the task's Id. Execute receives a protocol number with a packet reader: the expected
 * number is parsed and handed to the matching RPC_ method on m_hostNet, while other numbers leave
 * the task waiting.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PelveVio
{
	//////////////////////////////////////////////////////////////////////////
	public class GetMyMailInfoTask : TransactionTask
	{
		/// <summary>
		/// Takes no arguments, so the mail-list request needs nothing but the task Id. SetName uses
		/// GetType().Name, so a subclass would report its own name rather than this one.
		/// </summary>
		public GetMyMailInfoTask() : base( 6000 )
		{
			SetName( GetType().Name );
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			// A call whose argument differs from the manager's current StartCode returns before
			// base.Start and before anything is sent, so the request leaves only when the value
			// matches.
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			
			// The request carries only the task Id; the reply this task waits for arrives as
			// protocol 1504.
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_GET_MY_MAIL_LIST( Id ) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// Only protocol 1504 is parsed; for every other protocol the reader is left unread.
			if ( protocol == 1504 )
			{
				HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST_END pkt = new HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST_END( ref reader );
				return HANDLE_HS2C_GET_MY_MAIL_LIST_END( ref pkt );
			}

			
			
			// Returning ER_Progress instead of a final result keeps the task open, so an unrelated
			// packet does not end it.
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_GET_MY_MAIL_LIST_END( ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST_END pkt )
		{
			// The parsed list-end packet is passed by reference to the network object, and the
			// task reports ER_Done after that call returns.
			KNetwork.Instance.m_hostNet.RPC_HS2C_GET_MY_MAIL_LIST_END( ref pkt);
			return ETransactionResult.ER_Done;
		}

	}


		//////////////////////////////////////////////////////////////////////////
	public class ReceiveMailItemTask : TransactionTask
	{
		/// <summary>
		/// The empty list from the initializer is replaced in the constructor by the caller's list.
		/// Only the reference is stored and the list is not copied, so changes the caller makes to
		/// it before Start runs are what gets sent.
		/// </summary>
		private List<ulong> mailIds = new List<ulong>();

		public ReceiveMailItemTask(List<ulong> ms) : base( 6000 )
		{
			mailIds = ms;
			SetName( GetType().Name );
			// Next is called only after mailIds and the name are set, so both are already in place
			// whatever the manager does with this task.
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			
			// All stored mail ids go out in a single request, together with the task Id.
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_READ_MAILS( Id, mailIds ) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// Protocol 1506 is the only reply that completes this task; anything else falls
			// through to ER_Progress.
			if ( protocol == 1506 )
			{
				HS_C_Packet.PKT_HS2C_READ_MAILS pkt = new HS_C_Packet.PKT_HS2C_READ_MAILS( ref reader );
				return HANDLE_HS2C_READ_MAILS( ref pkt );
			}

			
			
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_READ_MAILS( ref HS_C_Packet.PKT_HS2C_READ_MAILS pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_READ_MAILS( ref pkt);
			return ETransactionResult.ER_Done;
		}
	}

	

	//////////////////////////////////////////////////////////////////////////
	public class CreateMercenaryTask : TransactionTask
	{
		/// <summary>
		/// The index is stored unchanged and sent as the only argument besides the task Id.
		/// </summary>
		int m_mercenaryIndex;

		public CreateMercenaryTask(int mercenaryIndex) : base( 6000 )
		{
			m_mercenaryIndex = mercenaryIndex;
			SetName(GetType().Name);
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_CREATE_MERCENARY( Id, m_mercenaryIndex) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// Protocol 3026 is the create reply; it is parsed from the reader and forwarded, and
			// the task then reports ER_Done.
			if( protocol == 3026 )
			{
				HS_C_Packet.PKT_HS2C_CREATE_MERCENARY pkt = new HS_C_Packet.PKT_HS2C_CREATE_MERCENARY( ref reader );
				return HANDLE_HS2C_CREATE_MERCENARY( ref pkt );
			}

			
			
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_CREATE_MERCENARY( ref HS_C_Packet.PKT_HS2C_CREATE_MERCENARY pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_CREATE_MERCENARY( ref pkt);
			return ETransactionResult.ER_Done;
		}
	}

	//////////////////////////////////////////////////////////////////////////
	public class EnchantMercenaryTask : TransactionTask
	{
		ulong m_mercenaryId;
		int m_enchantCount;

		/// <summary>
		/// Both values are stored and sent in the same order, mercenary id first and enchant count
		/// second. Neither value is checked here.
		/// </summary>
		public EnchantMercenaryTask(ulong mercenaryId, int enchantCount) : base( 6000 )
		{
			m_mercenaryId = mercenaryId;
			m_enchantCount = enchantCount;
			SetName(GetType().Name);
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_ENCHANT_MERCENARY( Id, m_mercenaryId, m_enchantCount) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
				
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// Protocol 3024 completes the enchant request; any other protocol keeps the task
			// waiting.
			if( protocol == 3024 )
			{
				HS_C_Packet.PKT_HS2C_ENCHANT_MERCENARY pkt = new HS_C_Packet.PKT_HS2C_ENCHANT_MERCENARY( ref reader );
				return HANDLE_HS2C_ENCHANT_MERCENARY( ref pkt );
			}

			
			
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_ENCHANT_MERCENARY( ref HS_C_Packet.PKT_HS2C_ENCHANT_MERCENARY pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_ENCHANT_MERCENARY( ref pkt);
			return ETransactionResult.ER_Done;
		}
	}

	//////////////////////////////////////////////////////////////////////////
	public class EquipMercenaryTask : TransactionTask
	{
		int m_equipSlot;
		ulong m_mercenaryId;

		/// <summary>
		/// The constructor takes the slot first, but the request at Start sends the mercenary id
		/// before the slot. Keep both orders in mind when either signature changes.
		/// </summary>
		public EquipMercenaryTask(int equipSlot, ulong mercenaryId) : base( 6000 )
		{
			m_equipSlot = equipSlot;
			m_mercenaryId = mercenaryId;
			SetName(GetType().Name);
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			
			// The argument order here is Id, mercenary id, then slot, which is not the order the
			// constructor received them in.
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_EQUIP_MERCENARY( Id, m_mercenaryId, m_equipSlot) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
				
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// Protocol 6501 is the equip reply; it is parsed and forwarded before the task reports
			// ER_Done.
			if( protocol == 6501 )
			{
				HS_C_Packet.PKT_HS2C_EQUIP_MERCENARY pkt = new HS_C_Packet.PKT_HS2C_EQUIP_MERCENARY( ref reader );
				return HANDLE_HS2C_EQUIP_MERCENARY( ref pkt );
			}

			
			
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_EQUIP_MERCENARY( ref HS_C_Packet.PKT_HS2C_EQUIP_MERCENARY pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_EQUIP_MERCENARY( ref pkt);
			return ETransactionResult.ER_Done;
		}
	}


	//////////////////////////////////////////////////////////////////////////
	class NewFeatureTask : TransactionTask
	{
		/// <summary>
		/// This class has no access modifier, so it is internal to its assembly, unlike the public
		/// tasks around it.
		/// </summary>
		public NewFeatureTask() : base( 6000 )
		{
			SetName( GetType().Name );
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_NEW_FEATURE_MSG( Id ) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// For protocol 1022 the reader is never read, because the end handler takes no packet;
			// only the arrival of that number matters.
			if( protocol == 1022 )
			{
				return HANDLE_HS2C_NEW_FEATURE_MSG_END();
			}

			
			
			return ETransactionResult.ER_Progress;
		}
		
		/// <summary>
		/// Takes no packet and only signals the end to the network object before finishing the
		/// task.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_NEW_FEATURE_MSG_END()
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_NEW_FEATURE_MSG_END();
			return ETransactionResult.ER_Done;
		}

		
	}



	//////////////////////////////////////////////////////////////////////////
	public class GetPackageInfoTask : TransactionTask
	{
		public GetPackageInfoTask() : base( 6000 )
		{
			SetName( GetType().Name );
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			
			// Sends a status-info request that carries only the task Id.
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_GET_PACKAGE_STATUS_INFO( Id ) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// Protocol 5502 is the same status reply that RewardPackageTask accepts, but here it
			// ends the task.
			if( protocol == 5502 )
			{
				HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO	pkt = new HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO( ref reader );
				return HANDLE_HS2C_GET_PACKAGE_STATUS_INFO( ref pkt );
			}

			
			
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_GET_PACKAGE_STATUS_INFO( ref HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_GET_PACKAGE_STATUS_INFO( ref pkt);
			return ETransactionResult.ER_Done;
		}

		
	}



	//////////////////////////////////////////////////////////////////////////
	public class RewardPackageTask : TransactionTask
	{
		int m_packageIndex;
		int m_rewardIndex;
		ulong m_packageID;

		/// <summary>
		/// The package id, package index and reward index are all sent unchanged, in that order,
		/// after the task Id.
		/// </summary>
		public RewardPackageTask( ulong packageID, int packageIndex, int rewardIndex) : base( 6000 )
		{
			m_packageIndex = packageIndex;
			m_rewardIndex = rewardIndex;
			m_packageID = packageID;
			SetName( GetType().Name );
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_REWARD_PACKAGE( Id, m_packageID, m_packageIndex, m_rewardIndex ) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// A 5502 status packet may arrive while this task waits. It is parsed and forwarded
			// but does not end the task, because its handler returns ER_Progress. Only the 5505
			// reward reply finishes.
			if( protocol == 5502 )
			{
				HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO	pkt = new HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO( ref reader );
				return HANDLE_HS2C_GET_PACKAGE_STATUS_INFO( ref pkt );
			}
			else if( protocol == 5505 )
			{
				HS_C_Packet.PKT_HS2C_REWARD_PACKAGE	pkt = new HS_C_Packet.PKT_HS2C_REWARD_PACKAGE( ref reader );
				return HANDLE_HS2C_REWARD_PACKAGE( ref pkt );
			}
			
			
			return ETransactionResult.ER_Progress;
		}
		
		/// <summary>
		/// Unlike GetPackageInfoTask's handler of the same name, this one returns ER_Progress, so
		/// the status update is applied while the task keeps waiting for 5505.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_GET_PACKAGE_STATUS_INFO( ref HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_GET_PACKAGE_STATUS_INFO( ref pkt);
			return ETransactionResult.ER_Progress;
		}

		/// <summary>
		/// The reward reply is the final packet for this task and ends it with ER_Done.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_REWARD_PACKAGE( ref HS_C_Packet.PKT_HS2C_REWARD_PACKAGE pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_REWARD_PACKAGE( ref pkt);
			return ETransactionResult.ER_Done;
		}

		
	}

	//////////////////////////////////////////////////////////////////////////
	public class EnterPvPWaitingRoomTask : TransactionTask
	{
		public EnterPvPWaitingRoomTask() : base( 6000 )
		{
			SetName( GetType().Name );
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			
			// The waiting-room request carries only the task Id.
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_ENTER_PVP_WAITING_ROOM( Id ) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// Protocol 8502 is the only reply accepted; it is parsed into its packet type before
			// being forwarded.
			if( protocol == 8502 )
			{
				HS_C_Packet.PKT_HS2C_ENTER_PVP_WAITING_ROOM	pkt = new HS_C_Packet.PKT_HS2C_ENTER_PVP_WAITING_ROOM( ref reader );
				return HANDLE_HS2C_ENTER_PVP_WAITING_ROOM( ref pkt );
			}

			
			
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_ENTER_PVP_WAITING_ROOM( ref HS_C_Packet.PKT_HS2C_ENTER_PVP_WAITING_ROOM pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_ENTER_PVP_WAITING_ROOM( ref pkt);
			return ETransactionResult.ER_Done;
		}
	}

	//////////////////////////////////////////////////////////////////////////
	public class GetPvPMatchingListTask : TransactionTask
	{
		public GetPvPMatchingListTask() : base( 6000 )
		{
			SetName( GetType().Name );
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_GET_MATCHING_LIST( Id ) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// For protocol 8505 the reader is left unread, because the end handler takes no
			// packet.
			if( protocol == 8505 )
				return HANDLE_HS2C_GET_MATCHING_LIST_END();

			
			
			return ETransactionResult.ER_Progress;
		}
		
		/// <summary>
		/// Signals the end of the matching list to the network object and finishes the task.
		/// </summary>
		public ETransactionResult HANDLE_HS2C_GET_MATCHING_LIST_END()
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_GET_MATCHING_LIST_END();
			return ETransactionResult.ER_Done;
		}
	}	

	//////////////////////////////////////////////////////////////////////////
	public class PvPBeginBattleTask : TransactionTask
	{
		ulong m_targetHeroId;
		int m_targetHeroRank; 

		/// <summary>
		/// The target fields are set after SetName but before Next, so they are ready before the
		/// manager is told about the task.
		/// </summary>
		public PvPBeginBattleTask(ulong targetHeroId, int targetHeroRank) : base( 6000 )
		{
			SetName( GetType().Name );

			m_targetHeroId = targetHeroId;
			m_targetHeroRank = targetHeroRank;

			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			
			// The target hero id and rank are sent exactly as given, without any check in this
			// class.
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_PVP_BEGIN_BATTLE( Id, m_targetHeroId, m_targetHeroRank ) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// Protocol 8510 completes the begin-battle request.
			if( protocol == 8510 )
			{
				HS_C_Packet.PKT_HS2C_PVP_BEGIN_BATTLE	pkt = new HS_C_Packet.PKT_HS2C_PVP_BEGIN_BATTLE( ref reader );
				return HANDLE_HS2C_PVP_BEGIN_BATTLE( ref pkt );
			}

			
			
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_PVP_BEGIN_BATTLE( ref HS_C_Packet.PKT_HS2C_PVP_BEGIN_BATTLE pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_PVP_BEGIN_BATTLE( ref pkt);
			return ETransactionResult.ER_Done;
		}

	}	

	//////////////////////////////////////////////////////////////////////////
	public class PvPEndBattleTask : TransactionTask
	{
		ulong m_targetHeroId;
		int m_victoryFlag;


		/// <summary>
		/// The victory flag is an int passed straight through to the request; this class places no
		/// limit on its value.
		/// </summary>
		public PvPEndBattleTask(ulong targetHeroId, int victoryFlag) : base( 6000 )
		{
			SetName( GetType().Name );

			m_targetHeroId = targetHeroId;
			m_victoryFlag = victoryFlag;

			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_PVP_END_BATTLE( Id, m_targetHeroId, m_victoryFlag ) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// Protocol 8513 is the end-battle reply that finishes this task.
			if( protocol == 8513 )
			{
				HS_C_Packet.PKT_HS2C_PVP_END_BATTLE	pkt = new HS_C_Packet.PKT_HS2C_PVP_END_BATTLE( ref reader );
				return HANDLE_HS2C_PVP_END_BATTLE( ref pkt );
			}

			
			
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_PVP_END_BATTLE( ref HS_C_Packet.PKT_HS2C_PVP_END_BATTLE pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_PVP_END_BATTLE( ref pkt);
			return ETransactionResult.ER_Done;
		}

	}	

	//////////////////////////////////////////////////////////////////////////
	public class PvPSelectPresetIndexTask : TransactionTask
	{
		int m_presetIndex1;
		int m_presetIndex2;

		
		/// <summary>
		/// The two preset indexes keep their order from the constructor to the request, first index
		/// before second.
		/// </summary>
		public PvPSelectPresetIndexTask(int presetIndex1, int presetIndex2) : base( 6000 )
		{
			SetName( GetType().Name );

			m_presetIndex1 = presetIndex1;
			m_presetIndex2 = presetIndex2;

			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_PVP_SELECT_PRESET_INDEX( Id, m_presetIndex1, m_presetIndex2 ) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// Protocol 8517 is parsed and forwarded; every other protocol keeps the task waiting.
			if( protocol == 8517 )
			{
				HS_C_Packet.PKT_HS2C_PVP_SELECT_PRESET_INDEX pkt = new HS_C_Packet.PKT_HS2C_PVP_SELECT_PRESET_INDEX( ref reader );	
				return HANDLE_HS2C_PVP_SELECT_PRESET_INDEX( ref pkt );
			}
			
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_PVP_SELECT_PRESET_INDEX( ref HS_C_Packet.PKT_HS2C_PVP_SELECT_PRESET_INDEX pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_PVP_SELECT_PRESET_INDEX( ref pkt);
			return ETransactionResult.ER_Done;
		}

	}	


	//////////////////////////////////////////////////////////////////////////
	public class RewardPrevSeasonPvPTask : TransactionTask
	{
		public RewardPrevSeasonPvPTask() : base( 6000 )
		{
			SetName( GetType().Name );
			
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			// The previous-season reward request carries only the task Id.
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_REWARD_PREV_SEASON_PVP( Id ) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// Protocol 8515 is the only reply that ends this task.
			if( protocol == 8515 )
			{
				HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_PVP pkt = new HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_PVP( ref reader);	
				return HANDLE_HS2C_REWARD_PREV_SEASON_PVP( ref pkt );
			}
			
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_REWARD_PREV_SEASON_PVP( ref HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_PVP pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_REWARD_PREV_SEASON_PVP( ref pkt);
			return ETransactionResult.ER_Done;
		}
		
	}	

	//////////////////////////////////////////////////////////////////////////
	public class BeginADTask : TransactionTask
	{
		/// <summary>
		/// The shop index is the only value sent with the ad request, apart from the task Id.
		/// </summary>
		int m_shopIndex;
		public BeginADTask( int shopIndex ) : base( 6000 )
		{
			m_shopIndex = shopIndex;

			SetName( GetType().Name );
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_BEGIN_AD( Id, m_shopIndex ) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// Protocol 2511 is the begin-ad reply; it is parsed and forwarded before the task
			// reports ER_Done.
			if( protocol == 2511 )
			{
				HS_C_Packet.PKT_HS2C_BEGIN_AD pkt = new HS_C_Packet.PKT_HS2C_BEGIN_AD( ref reader );	
				return HANDLE_HS2C_BEGIN_AD( ref pkt );
			}
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_BEGIN_AD( ref HS_C_Packet.PKT_HS2C_BEGIN_AD pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_BEGIN_AD( ref pkt);
			return ETransactionResult.ER_Done;
		}
		
	}




	//////////////////////////////////////////////////////////////////////////
	public class BuyItemCheckBillDEVTask : TransactionTask
	{
		int m_shopIndex;
		ulong m_transactionID;
		string m_productId;
		string m_orderId;
		
		/// <summary>
		/// The constructor stores shop index, transaction id, product id and order id. They are
		/// sent in the same order at Start.
		/// </summary>
		public BuyItemCheckBillDEVTask( int shopIndex,ulong transactionID, string productId, string orderId ) : base( 6000 )
		{
			m_transactionID = transactionID;
			m_shopIndex = shopIndex;
			m_productId = productId;
			m_orderId = orderId;
			
			SetName( GetType().Name );
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_CHECK_BILL_DEV( Id,  m_shopIndex, m_transactionID, m_productId, m_orderId ) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// Protocol 2524 is also the reply BuyItemCheckVillTask waits for, and both tasks
			// forward it to the same RPC_HS2C_CHECK_BILL method.
			if( protocol == 2524 )
			{
				HS_C_Packet.PKT_HS2C_CHECK_BILL pkt = new HS_C_Packet.PKT_HS2C_CHECK_BILL( ref reader );	
				return HANDLE_HS2C_CHECK_BILL( ref pkt );
			}
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_CHECK_BILL( ref HS_C_Packet.PKT_HS2C_CHECK_BILL pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_CHECK_BILL( ref pkt);
			return ETransactionResult.ER_Done;
		}
		
	}


	//////////////////////////////////////////////////////////////////////////
	public class BuyItemCheckBillIosTask : TransactionTask
	{
		int m_shopIndex;
		/// <summary>
		/// The receipt must not be null, because Start reads its Length before sending any chunk.
		/// </summary>
		string m_receipt;
		
		public BuyItemCheckBillIosTask( int shopIndex, string receipt ) : base( 6000 )
		{
			m_shopIndex = shopIndex;
			m_receipt = receipt;

			SetName( GetType().Name );
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );
			
			// A start packet goes out first. The receipt then follows in chunks, and an end packet
			// closes the sequence, all carrying the same task Id.
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_CHECK_BILL_IOS_START( Id ) );
			
			int length = m_receipt.Length;
			int data_left = m_receipt.Length;
			// The chunk count is integer division plus one. For a length of 2500 this gives 3
			// packets of 1000, 1000 and 500 characters. For a length of exactly 2000 it also gives
			// 3, and the third chunk is empty.
			int packet_num = length/1000+1;
			
			
			for (int i=0; i<packet_num; ++i)
			{
				string sendString;
				
				// While at least 1000 characters remain, each chunk is a full 1000-character slice
				// starting at i times 1000, and the remaining count drops by 1000.
				if (data_left >= 1000)
				{
					sendString = m_receipt.Substring(i * 1000, 1000);
					data_left -=1000;
				}
				else
				{
					// The last chunk takes whatever remains. When nothing remains, Substring at
					// the end of the string with length 0 yields an empty string, so an empty
					// chunk is still sent. An empty receipt therefore produces one empty chunk.
					sendString = m_receipt.Substring(i * 1000, data_left);
					data_left =0;
					
				}
				// Chunks are sent in receipt order, one packet per loop pass.
				KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_CHECK_BILL_IOS( Id, sendString ) );
			}
			// The shop index is sent only once, in the end packet, after every chunk.
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_CHECK_BILL_IOS_END( Id, m_shopIndex) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// A single protocol 2528 reply ends the task, however many chunk packets were sent.
			if( protocol == 2528 )
			{
				HS_C_Packet.PKT_HS2C_CHECK_BILL_IOS pkt = new HS_C_Packet.PKT_HS2C_CHECK_BILL_IOS( ref reader );	
				return HANDLE_HS2C_CHECK_BILL_IOS( ref pkt );
			}
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_CHECK_BILL_IOS( ref HS_C_Packet.PKT_HS2C_CHECK_BILL_IOS pkt )
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_CHECK_BILL_IOS( ref pkt);
			return ETransactionResult.ER_Done;
		}
		
	}


	//////////////////////////////////////////////////////////////////////////
	public class BuyItemCheckVillTask : TransactionTask
	{
		int m_shopIndex;
		string m_purchaseData;
		string m_signature;

		/// <summary>
		/// Purchase data and signature are stored as given and sent together with the shop index.
		/// </summary>
		public BuyItemCheckVillTask( int shopIndex, string purchaseData, string signature ) : base( 6000 )
		{
			m_shopIndex = shopIndex;
			m_purchaseData = purchaseData;
			m_signature = signature;
			
			SetName( GetType().Name );
			TransactionTaskManager.Instance.Next();
		}
		
		public override void Start( int DoNotCallThisFunction )
		{
			if ( TransactionTaskManager.Instance.StartCode != DoNotCallThisFunction )
				return;
			base.Start( DoNotCallThisFunction );

			// Unlike the iOS receipt, this purchase data goes in one packet with no chunking,
			// whatever its length.
			KNetwork.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_CHECK_BILL( Id ,m_shopIndex, m_purchaseData, m_signature ) );
		}
		
		public override void Success()
		{
			base.Success();
		}
		
		public override void Error()
		{
		}
		
		public override ETransactionResult Execute( ushort protocol, ref PacketReader reader )
		{
			// Protocol 2524 is the same bill reply handled by BuyItemCheckBillDEVTask.
			if( protocol == 2524 )
			{
				HS_C_Packet.PKT_HS2C_CHECK_BILL pkt = new HS_C_Packet.PKT_HS2C_CHECK_BILL( ref reader );	
				return HANDLE_HS2C_CHECK_BILL( ref pkt );
			}
			return ETransactionResult.ER_Progress;
		}
		
		public ETransactionResult HANDLE_HS2C_CHECK_BILL( ref HS_C_Packet.PKT_HS2C_CHECK_BILL pkt)
		{
			KNetwork.Instance.m_hostNet.RPC_HS2C_CHECK_BILL( ref pkt);			
			return ETransactionResult.ER_Done;
		}
	}
	
}
