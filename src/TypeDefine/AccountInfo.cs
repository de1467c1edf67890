/*
 * Carries one account's state as a flat record and moves it to and from a packet stream. Serialize
 * pushes each field into a PacketWriter, and UnSerialize pulls them back from a PacketReader in
 * exactly the same sequence, so the two methods must change together. The stream holds the scalar
 * fields, then a UInt16-prefixed list of completed tutorial ids, then the nested
 * CommonAccountContents block, and ends with two reserved Int16 values.
 */
using System;
using System.Collections.Generic;
using PelveVio;

//****************************************************
// 계정의 기본 정보
// Generation Date : 2016-10-30
//****************************************************
namespace TypeDefine {
    public class AccountInfo
    {
	    public UInt64		m_accountId					= 0;
	    public String		m_name						= null;
	    public Int32		m_dbid						= 0;
	    public Int32		m_cash						= 0;
	    public Int64 		m_gold						= 0;
	    public Int32		m_storageCount				= 0;
	    public Int32		m_vPoint					= 0;
	    public Int32		m_honorPoint				= 0;
	    public Int32		m_dungeonFeverCount			= 0;
	    public Int32		m_gambleFeverCount			= 0; 
	    public Int32		m_mileageRemainCount		= 0;
	    public Int32		m_recommanderStatus			= 0;
	    public Int32		m_kindPlayerVoteFlag		= 0;
	    public Int32		m_kindCount					= 0;
	    public Int32		m_runePageCount				= 0;
	    public Int32		m_attendRewardIndex			= 0;
		public String		m_updateNickNameTime	    = null;
		/// <summary>
		/// Completed tutorial ids are sent as a UInt16 count followed by each id, so this list may
		/// hold at most 65535 entries.
		/// </summary>
		public List<UInt32> m_completeTutorial			= new List<UInt32>();
		public Int32		m_languageCode				= 0;
		public Int32		m_ADTicket					= 0;
		public Int32		m_ClimbingRewardIndex		= 0;
		/// <summary>
		/// Encoded by its own Serialize between m_questProgress and m_reserved1, not at its
		/// declared position.
		/// </summary>
		public CommonAccountContents 
							m_commonAccountContents		= new CommonAccountContents();
		public Int32		m_isSeason1User				= 0;
		public Int32		m_questIndex				= 0;
		public Int32		m_questProgress				= 0;
		public Int16		m_reserved1					= 0;
		public Int16		m_reserved2					= 0;

	    /// <summary>
	    /// The wire order is fixed here, not by field declaration: m_completeTutorial goes after
	    /// m_ClimbingRewardIndex, and the nested contents go after m_questProgress. Any reordered
	    /// or added write needs the matching change in UnSerialize.
	    /// </summary>
	    public virtual void Serialize(ref PacketWriter ar) {
		    ar.Write(m_accountId);								
		    ar.Write(m_name);
		    ar.Write(m_dbid);
		    ar.Write(m_cash);
		    ar.Write(m_gold);
		    ar.Write(m_storageCount);
		    ar.Write(m_vPoint);
		    ar.Write(m_honorPoint);
		    ar.Write(m_dungeonFeverCount);
		    ar.Write(m_gambleFeverCount);
		    ar.Write(m_mileageRemainCount);
		    ar.Write(m_recommanderStatus);
		    ar.Write(m_kindPlayerVoteFlag);
		    ar.Write(m_kindCount);
		    ar.Write(m_runePageCount);
		    ar.Write(m_attendRewardIndex);
		    ar.Write(m_updateNickNameTime);
		    ar.Write(m_languageCode);
		    ar.Write(m_ADTicket);
		    ar.Write(m_ClimbingRewardIndex);
		    {
			    // Length prefix for the tutorial list. For ids [3, 7] the stream gets 2, then 3,
			    // then 7. An empty list writes only 0.
			    UInt16 size = (UInt16)m_completeTutorial.Count;
			    ar.Write(size);
			    for(UInt16 i = 0 ; i < size; ++i) {
				    UInt32 value = m_completeTutorial[i];
				    ar.Write(value);
			    }
		    }
		    ar.Write(m_isSeason1User);
		    ar.Write(m_questIndex);
		    ar.Write(m_questProgress);
		    m_commonAccountContents.Serialize(ref ar);
		    ar.Write(m_reserved1);
		    ar.Write(m_reserved2);
	    }
    	
	    /// <summary>
	    /// Reads in the same sequence that Serialize writes, because one mismatch shifts every
	    /// later value.
	    /// </summary>
	    public virtual void UnSerialize(ref PacketReader reader) {
		    reader.Read(out m_accountId);								
		    reader.Read(out m_name);
		    reader.Read(out m_dbid);
		    reader.Read(out m_cash);
		    reader.Read(out m_gold);
		    reader.Read(out m_storageCount);
		    reader.Read(out m_vPoint);
		    reader.Read(out m_honorPoint);
		    reader.Read(out m_dungeonFeverCount);
		    reader.Read(out m_gambleFeverCount);
		    reader.Read(out m_mileageRemainCount);
		    reader.Read(out m_recommanderStatus);
		    reader.Read(out m_kindPlayerVoteFlag);
		    reader.Read(out m_kindCount);
		    reader.Read(out m_runePageCount);
		    reader.Read(out m_attendRewardIndex);
		    reader.Read(out m_updateNickNameTime);
		    reader.Read(out m_languageCode);
		    reader.Read(out m_ADTicket);
		    reader.Read(out m_ClimbingRewardIndex);
		    {
			    // Starts a fresh list, so ids from an earlier read are dropped rather than
			    // appended to.
			    m_completeTutorial = new List<UInt32>();
			    UInt16 size = 0;
			    reader.Read(out size);
			    for(UInt16 i = 0 ; i < size; ++i) {
				    UInt32 value;
				    reader.Read(out value);
				    m_completeTutorial.Add(value);
			    }
		    }
		    reader.Read(out m_isSeason1User);
		    reader.Read(out m_questIndex);
		    reader.Read(out m_questProgress);
		    // Fills the existing nested instance in place, so m_commonAccountContents must not be
		    // null here.
		    m_commonAccountContents.UnSerialize(ref reader);
		    reader.Read(out m_reserved1);
		    reader.Read(out m_reserved2);
	    }
    }
}
