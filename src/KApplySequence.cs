/*
 * Builds a timeline of actions from an XML text asset. Each child of every action/apply element
 * becomes a debuff, damage, visual-effect or sound action, and its frame attribute is turned into
 * a start time in seconds at 30 frames per second. Damage and debuff actions copy the attacker
 * fields of this object when they are parsed, so m_damage, m_attackerID, m_attackerLevel,
 * m_critical and m_attackType must be set before Load. Children with other names are skipped.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;


public class KApplySequence
{
	/// <summary>
	/// Seconds per frame; a frame of 15 becomes 15 * 0.0333 = 0.5 seconds.
	/// </summary>
	private const float FIXED_FRAME_TIME = 0.0333333351f;	// 30 frame
	
	public int m_index = 0;
	public bool m_critical;
	public float m_damage;
	public int m_attackerID;
	public int m_attackerLevel;
	public List<KActionData> m_datas = new List<KActionData>();
	
	public float m_fireDamage;
	public float m_coldDamage;
	public float m_lightningDamage;
	public float m_poisonDamage;
	public float m_accumTime = 0.0f;
	
	public eATTAK_TYPE m_attackType;
	
	public void Load(string filePath)
	{
		TextAsset ta = ( KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneEx(filePath) ) as TextAsset;
		
		XmlDocument xmldoc = new XmlDocument();
		// With no resolver, LoadXml fetches no external DTDs or entities.
		xmldoc.XmlResolver = null;
		xmldoc.LoadXml( ta.text );
		
		XmlNodeList sequenceList = null;
		sequenceList = xmldoc.SelectNodes( "action/apply" );
		
		for ( int n = 0; n < sequenceList.Count; ++n )
		{
			XmlNode node = sequenceList[n];
			for ( int i = 0; i < node.ChildNodes.Count; ++i )
			{
				XmlNode actionNode = node.ChildNodes[i];
				switch( actionNode.Name )
				{
				case "debuff" :
				{
					KActionDebuff data = new KActionDebuff();
					data.m_damage = m_damage;
					data.m_attackerID = m_attackerID;
					data.m_attackerLevel = m_attackerLevel;
					// Required attributes are read with no null check, so a missing one throws
					// NullReferenceException, and an unknown enum name makes Enum.Parse throw; the
					// invariant culture makes "1.5" parse the same in any locale.
					data.m_time = float.Parse(actionNode.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
					data.m_debuffType = (eBUFF_TYPE)Enum.Parse(typeof(eBUFF_TYPE),actionNode.Attributes.GetNamedItem("enum").Value);
					data.m_duration = float.Parse( actionNode.Attributes.GetNamedItem("duration").Value, CultureInfo.InvariantCulture );
					// value1 and value2 become m_values[0] and [1]; KActionDebuff later scales the
					// first and appends the attacker ID and level.
					data.m_values.Add( float.Parse( actionNode.Attributes.GetNamedItem("value1").Value, CultureInfo.InvariantCulture ) );
					data.m_values.Add( float.Parse( actionNode.Attributes.GetNamedItem("value2").Value, CultureInfo.InvariantCulture ) );
					m_datas.Add(data);
					
				}break;
					
				case "damage" :
				{
					KActionDamage data = new KActionDamage();
					data.m_critical = m_critical;
					data.m_damage = m_damage;
					data.m_attackerID = m_attackerID;
					data.m_attackerLevel = m_attackerLevel;
					data.m_time = float.Parse(actionNode.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
					// per is the percent KActionDamage applies to m_damage; element is optional
					// and stays at the enum default when absent.
					data.m_percent = float.Parse(actionNode.Attributes.GetNamedItem("per").Value, CultureInfo.InvariantCulture);
					data.m_attackType = m_attackType;
					XmlNode _node = actionNode.Attributes.GetNamedItem("element");
					if ( null != _node )
					{
						data.m_element = (eELEMENT)Enum.Parse(typeof(eELEMENT),_node.Value);
					}
					
					m_datas.Add(data);
					
				}break;
					
				case "vfx" :
				{
					KActionVisualFx data = new KActionVisualFx();
					data.m_time = float.Parse(actionNode.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
					data.m_pathVFx = actionNode.Attributes.GetNamedItem("path").Value;
					data.m_attachNodeName = actionNode.Attributes.GetNamedItem("node").Value;
					data.m_offsetPosition.x = float.Parse(actionNode.Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
					data.m_offsetPosition.y = float.Parse(actionNode.Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
					data.m_offsetPosition.z = float.Parse(actionNode.Attributes.GetNamedItem("z").Value, CultureInfo.InvariantCulture);
					data.m_scale = float.Parse(actionNode.Attributes.GetNamedItem("scale").Value, CultureInfo.InvariantCulture);
					data.m_speed = float.Parse(actionNode.Attributes.GetNamedItem("speed").Value, CultureInfo.InvariantCulture);
					// auto and duration are optional, and duration is counted in frames and
					// converted like frame.
					XmlNode xn = actionNode.Attributes.GetNamedItem("auto");
					if ( null != xn )
					{
						data.m_auto = bool.Parse(xn.Value);
					}
					xn = actionNode.Attributes.GetNamedItem("duration");
					if ( null != xn )
					{
						data.m_duration = float.Parse(xn.Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
					}
					
					m_datas.Add(data);
					
				}break;
					
					
				case "sfx" :
				{
					KActionSoundFx data = new KActionSoundFx();
					data.m_time = float.Parse(actionNode.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
					data.m_name = actionNode.Attributes.GetNamedItem("name").Value;
					
					m_datas.Add(data);
				}break;
					
				}
				
				
			}
		}
	}
}
