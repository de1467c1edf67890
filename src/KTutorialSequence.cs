/*
 * Parses a tutorial XML TextAsset from Resources into an ordered list of KTutorialData steps. The
 * root "tutorial" element may carry an index. Each recognised child of each "tutorial/seq" element
 * becomes one step, with its type chosen by the element name. Steps keep document order, which is
 * the order KTutorialManager pops them in. AddData reads the shared stop, skip and touch flags for
 * every step type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;


public class KTutorialSequence
{
	/// <summary>
	/// Taken from the root's index attribute when it is present, and otherwise left at 0.
	/// </summary>
	int							m_index;
	public List<KTutorialData>	m_datas = new List<KTutorialData>();

	public KTutorialSequence()
	{
	}

	public void Load(string filePath)
	{
		// Resources.Load returns null when no asset exists at the path, and the cast gives null
		// for a non-text asset. Either way, reading .text throws.
		TextAsset textAsset = Resources.Load(filePath) as TextAsset;

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(textAsset.text);
		XmlNodeList nodeList;

		// The root element has to be named "tutorial", or nodeList[0] is null and reading its
		// attributes throws.
		nodeList = xmlDoc.SelectNodes("tutorial");
		XmlNode nodeIdx = nodeList[0].Attributes.GetNamedItem("index");
		if (null != nodeIdx)
			m_index = int.Parse(nodeIdx.Value);

		// Several seq elements are allowed, and their children are appended one after another in
		// order.
		nodeList = xmlDoc.SelectNodes("tutorial/seq");
		for (int i = 0; i < nodeList.Count; i++)
		{
			XmlNode node = nodeList[i];

			for (int j = 0; j < node.ChildNodes.Count; j++)
			{
				XmlNode child = node.ChildNodes[j];

				// Names that match no case are dropped without a step, including comment and
				// whitespace nodes such as "#comment".
				switch (child.Name)
				{
					case "esc":
						{
							KTutorialEsc seq = new KTutorialEsc();
							// Attributes read this way are required. A missing one makes
							// GetNamedItem return null, and .Value throws; bool.Parse accepts only
							// true/false, in any case.
							seq.m_isBlock = bool.Parse(child.Attributes.GetNamedItem("block").Value);
							AddData(seq, child);
						}
						break;

					case "guide":
						{
							KTutorialGuide seq = new KTutorialGuide();
							seq.m_stepIdx = int.Parse(child.Attributes.GetNamedItem("step").Value);
							seq.m_dialogIdx = int.Parse(child.Attributes.GetNamedItem("dialog").Value);
							AddData(seq, child);
						}
						break;

					case "focus":
						{
							KTutorialFocus seq = new KTutorialFocus();
							seq.m_stepIdx = int.Parse(child.Attributes.GetNamedItem("step").Value);
							seq.m_parent = child.Attributes.GetNamedItem("parent").Value;
							// parent2 is the only per-type attribute that may be left out, and
							// when it is absent m_parent2 keeps its default.
							XmlNode parent2 = child.Attributes.GetNamedItem("parent2");
							if(null != parent2)
								seq.m_parent2 = parent2.Value;

							seq.m_name = child.Attributes.GetNamedItem("name").Value;
							seq.m_cellName = child.Attributes.GetNamedItem("cell").Value;
							seq.m_dialogIdx = int.Parse(child.Attributes.GetNamedItem("dialog").Value);
							// InvariantCulture makes "1.5" parse the same way on systems whose
							// decimal separator is a comma.
							seq.m_x = float.Parse(child.Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
							seq.m_y = float.Parse(child.Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
							AddData(seq, child);
						}
						break;
					// Reads the same attributes as focus except the optional parent2.
					case "desc":
						{
							KTutorialDesc seq = new KTutorialDesc();
							seq.m_stepIdx = int.Parse(child.Attributes.GetNamedItem("step").Value);
							seq.m_parent = child.Attributes.GetNamedItem("parent").Value;
							seq.m_name = child.Attributes.GetNamedItem("name").Value;
							seq.m_cellName = child.Attributes.GetNamedItem("cell").Value;
							seq.m_dialogIdx = int.Parse(child.Attributes.GetNamedItem("dialog").Value);
							seq.m_x = float.Parse(child.Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
							seq.m_y = float.Parse(child.Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
							AddData(seq, child);
						}
						break;

					case "wait":
						{
							KTutorialWait seq = new KTutorialWait();
							seq.m_stepIdx = int.Parse(child.Attributes.GetNamedItem("step").Value);
							AddData(seq, child);
						}
						break;

					case "hide":
						{
							KTutorialHide seq = new KTutorialHide();
							seq.m_parent = child.Attributes.GetNamedItem("parent").Value;
							seq.m_name = child.Attributes.GetNamedItem("name").Value;
							AddData(seq, child);
						}
						break;

					case "show":
						{
							KTutorialShow seq = new KTutorialShow();
							seq.m_parent = child.Attributes.GetNamedItem("parent").Value;
							seq.m_name = child.Attributes.GetNamedItem("name").Value;
							AddData(seq, child);
						}
						break;

					case "pick":
						{
							KTutorialPick seq = new KTutorialPick();
							seq.m_isMagnet = bool.Parse(child.Attributes.GetNamedItem("magnet").Value);
							AddData(seq, child);
						}
						break;

					case "invincible":
						{
							KTutorialInvincible seq = new KTutorialInvincible();
							seq.m_isInvincible = bool.Parse(child.Attributes.GetNamedItem("value").Value);
							AddData(seq, child);
						}
						break;


					case "input":
						{
							KTutorialInput seq = new KTutorialInput();
							seq.m_isBlock = bool.Parse(child.Attributes.GetNamedItem("block").Value);
							AddData(seq, child);
						}
						break;
					case "skip":
						{
							KTutorialSkip seq = new KTutorialSkip();
							AddData(seq, child);
						}
						break;

					case "close":
						{
							KTutorialClose seq = new KTutorialClose();
							seq.m_name = child.Attributes.GetNamedItem("name").Value;
							AddData(seq, child);
						}
						break;
				}
			}
		}

	}

	void AddData(KTutorialData data, XmlNode node)
	{
		// Each flag is true only for the integer 1. "0" or "2" gives false, a non-integer throws
		// FormatException, and an absent attribute leaves the default. For example, stop="1" sets
		// m_isStop.
		XmlNode nodeStop = node.Attributes.GetNamedItem("stop");
		if (null != nodeStop)
			data.m_isStop = (1 == int.Parse(nodeStop.Value));

		XmlNode nodeSkip = node.Attributes.GetNamedItem("skip");
		if (null != nodeSkip)
			data.m_isSkip = (1 == int.Parse(nodeSkip.Value));

		XmlNode nodeTouch = node.Attributes.GetNamedItem("touch");
		if (null != nodeTouch)
			data.m_isTouchSkip = (1 == int.Parse(nodeTouch.Value));

		m_datas.Add(data);
	}
}
