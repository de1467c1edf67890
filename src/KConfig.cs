using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class KConfig : KMonoSingletonGeneratable<KConfig>
{
	public const string PID_KEY = "LOW_PID_KEY";
	public enum eBUILD_TYPE
	{
		PELBEVO = 0,
		VELROTEC,
		
		DEV,
		DEV_OLD,
		QA,
		SERVICE,
		SERVICE_IOS,
		SERVICE_GLOBAL
	}
	
	public eBUILD_TYPE m_targetServer = eBUILD_TYPE.DEV;
	public string m_PID;
	// Front-server address and port; when set, KNetwork.ConnectFrontServer uses them instead of the target's.
	public string m_frontServerAddress;
	public ushort m_frontServerPort;
	// The build's version code (the store's bundle version code), sent in the version check.
	public int m_bundleVersionCode;
	[HideInInspector]
	public KConfigData m_cfgData = null;
	
	public bool Init()
	{
		LoadConfig();
		LoadConfigData();
		
		return true;
	}
	
	void LoadConfig()
	{
		// Copies settings from the Config prefab; it throws if that resource is missing.
		KConfig cfg = (Resources.Load("Config") as GameObject).GetComponent<KConfig>();
		m_targetServer = cfg.m_targetServer;
		m_PID = cfg.m_PID;
		m_frontServerAddress = cfg.m_frontServerAddress;
		m_frontServerPort = cfg.m_frontServerPort;
		m_bundleVersionCode = cfg.m_bundleVersionCode;
		
	}
	
	void LoadConfigData()
	{
		// A KConfigData component is added only once; later calls overwrite its fields from the
		// prefab.
		if ( null == m_cfgData )
		{
			m_cfgData = gameObject.AddComponent<KConfigData>();
		}
		
		KConfigData cfgdata = (Resources.Load("ConfigData") as GameObject).GetComponent<KConfigData>();
		cfgdata.Clone(ref m_cfgData);
	}
}
