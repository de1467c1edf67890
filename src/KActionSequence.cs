/*
 * Builds an action sequence from an XML text asset. Load fetches the asset through the resource
 * manager and reads the optional loop flag on the root action element. It then walks every child
 * of each action/active element and turns each recognised tag into the matching KActionData
 * subclass, appended to m_datas. Frame counts in the XML are turned into seconds with a fixed
 * frame time before they are stored. Entries keep document order and are not sorted by time.
 * m_headers, m_index and m_playSpeed are declared here, but Load does not touch them.
 */
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using UnityEngine;
public class KActionSequence
{
    /// <summary>
    /// Seconds per frame, about 1/30, so a frame attribute of 15 becomes roughly 0.5 seconds.
    /// </summary>
    private const float FIXED_FRAME_TIME = 0.0333333351f;

    public int m_index;
    public bool m_loop;
    public string m_path;

    public Dictionary<int, KActionHeader> m_headers = new Dictionary<int, KActionHeader>();
    /// <summary>
    /// Load fills this list in document order and nothing here clears it, so a second Load appends
    /// after the earlier entries.
    /// </summary>
    public List<KActionData> m_datas = new List<KActionData>();
    public float m_playSpeed = 1f;


    /// <summary>
    /// Expects a root element named action. A required attribute that is missing makes .Value throw
    /// NullReferenceException. A malformed number or boolean throws FormatException. Nothing is
    /// caught, so a failure partway through leaves the entries added so far in m_datas.
    /// </summary>
    public void Load(string filePath)
    {
        TextAsset textAsset = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneEx(filePath) as TextAsset;
        // A missing asset, or one that is not a TextAsset, leaves the sequence untouched, m_path
        // included.
        if (null == textAsset)
        {
            return;
        }

        XmlDocument xmlDocument = new XmlDocument();
        // With no resolver, external DTDs and entities named in the text are not fetched while the
        // XML is parsed.
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(textAsset.text);
        m_path = filePath;
        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("action");
        // The first match is used directly, so a root with another name makes the indexer return
        // null and the Attributes access throw.
        XmlNode xmlNode = xmlNodeList[0].Attributes.GetNamedItem("loop");
        // Loop defaults to false when the attribute is absent. bool.Parse accepts true or false in
        // any letter case.
        m_loop = false;
        if (null != xmlNode)
        {
            m_loop = bool.Parse(xmlNode.Value);
        }

        xmlNodeList = xmlDocument.SelectNodes("action/active");
        // Several active blocks are all read, and their entries are added one block after another.
        for (int i = 0; i < xmlNodeList.Count; i++)
        {
            XmlNode xmlNode2 = xmlNodeList[i];
            for (int j = 0; j < xmlNode2.ChildNodes.Count; j++)
            {
                XmlNode xmlNode3 = xmlNode2.ChildNodes[j];
                // Tags outside the cases below are skipped silently, as are non-element children
                // such as comment nodes named #comment.
                switch (xmlNode3.Name)
                {
                    case "ani":
                        {
                            KActionAnimation kActionAnimation = new KActionAnimation();
                            // The frame attribute is required. InvariantCulture makes "1.5" parse
                            // the same under any system locale. The speed value is stored as
                            // written, not scaled by frame time.
                            kActionAnimation.m_time = float.Parse(xmlNode3.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            kActionAnimation.m_animationName = xmlNode3.Attributes.GetNamedItem("name").Value;
                            kActionAnimation.m_loop = bool.Parse(xmlNode3.Attributes.GetNamedItem("loop").Value);
                            kActionAnimation.m_speed = float.Parse(xmlNode3.Attributes.GetNamedItem("speed").Value, CultureInfo.InvariantCulture);
                            XmlNode xmlNode4 = null;
                            // blendtime and reset are optional, and when absent the entry keeps
                            // the values KActionAnimation starts with.
                            xmlNode4 = xmlNode3.Attributes.GetNamedItem("blendtime");
                            if (xmlNode4 != null)
                            {
                                kActionAnimation.m_blendTime = float.Parse(xmlNode4.Value, CultureInfo.InvariantCulture);
                            }

                            xmlNode4 = xmlNode3.Attributes.GetNamedItem("reset");
                            if (xmlNode4 != null)
                            {
                                kActionAnimation.m_reset = bool.Parse(xmlNode4.Value);
                            }

                            m_datas.Add(kActionAnimation);
                            break;
                        }
                    case "invincible":
                        {
                            KActionInvincible kActionInvincible = new KActionInvincible();
                            kActionInvincible.m_time = float.Parse(xmlNode3.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            kActionInvincible.m_isInvincible = bool.Parse(xmlNode3.Attributes.GetNamedItem("value").Value);
                            m_datas.Add(kActionInvincible);
                            break;
                        }
                    case "position":
                        {
                            KActionPosition kActionPosition = new KActionPosition();
                            // The position is absolute, read from required x, y and z, and not
                            // scaled.
                            kActionPosition.m_time = float.Parse(xmlNode3.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            kActionPosition.m_position.x = float.Parse(xmlNode3.Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
                            kActionPosition.m_position.y = float.Parse(xmlNode3.Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
                            kActionPosition.m_position.z = float.Parse(xmlNode3.Attributes.GetNamedItem("z").Value, CultureInfo.InvariantCulture);
                            m_datas.Add(kActionPosition);
                            break;
                        }
                    case "move":
                        {
                            KActionMove kActionMove = new KActionMove();
                            kActionMove.m_time = float.Parse(xmlNode3.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            // Speed is stored raw, while duration is a frame count converted to
                            // seconds, just as frame is.
                            kActionMove.m_speed = float.Parse(xmlNode3.Attributes.GetNamedItem("speed").Value, CultureInfo.InvariantCulture);
                            kActionMove.m_duration = float.Parse(xmlNode3.Attributes.GetNamedItem("duration").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            m_datas.Add(kActionMove);
                            break;
                        }
                    case "guided":
                        {
                            KActionGuided kActionGuided = new KActionGuided();
                            kActionGuided.m_time = float.Parse(xmlNode3.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            // The speed attribute is stored in m_rotateSpeed, and duration is
                            // converted from frames.
                            kActionGuided.m_rotateSpeed = float.Parse(xmlNode3.Attributes.GetNamedItem("speed").Value, CultureInfo.InvariantCulture);
                            kActionGuided.m_duration = float.Parse(xmlNode3.Attributes.GetNamedItem("duration").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            m_datas.Add(kActionGuided);
                            break;
                        }
                    case "judgeNormal":
                        {
                            KActionJudgeNormal kActionJudgeNormal = new KActionJudgeNormal();
                            // A normal judge needs only its frame, because its damage and target
                            // come from the unit when it starts.
                            kActionJudgeNormal.m_time = float.Parse(xmlNode3.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            m_datas.Add(kActionJudgeNormal);
                            break;
                        }
                    case "judgeCircle":
                        {
                            KActionJudgeCircle kActionJudgeCircle = new KActionJudgeCircle();
                            kActionJudgeCircle.m_time = float.Parse(xmlNode3.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            // This duration is taken as written, not multiplied by frame time as
                            // the move, guided and vfx durations are. A radius of 0 makes OnStart
                            // fall back to the unit's attack range.
                            kActionJudgeCircle.m_durationTime = float.Parse(xmlNode3.Attributes.GetNamedItem("duration").Value, CultureInfo.InvariantCulture);
                            kActionJudgeCircle.m_radius = float.Parse(xmlNode3.Attributes.GetNamedItem("radius").Value, CultureInfo.InvariantCulture);
                            kActionJudgeCircle.m_offsetPosition.x = float.Parse(xmlNode3.Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
                            kActionJudgeCircle.m_offsetPosition.y = float.Parse(xmlNode3.Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
                            kActionJudgeCircle.m_offsetPosition.z = float.Parse(xmlNode3.Attributes.GetNamedItem("z").Value, CultureInfo.InvariantCulture);
                            // The skill attribute is optional, and leaving it out is treated as
                            // false.
                            XmlNode xmlNode5 = xmlNode3.Attributes.GetNamedItem("skill");
                            if (xmlNode5 != null)
                            {
                                kActionJudgeCircle.m_isSkill = bool.Parse(xmlNode5.Value);
                            }
                            else
                            {
                                kActionJudgeCircle.m_isSkill = false;
                            }

                            m_datas.Add(kActionJudgeCircle);
                            break;
                        }
                    case "vfx":
                        {
                            KActionVisualFx kActionVisualFx = new KActionVisualFx();
                            kActionVisualFx.m_time = float.Parse(xmlNode3.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            // The path and node attributes are required here, along with x, y, z,
                            // scale and speed.
                            kActionVisualFx.m_pathVFx = xmlNode3.Attributes.GetNamedItem("path").Value;
                            kActionVisualFx.m_attachNodeName = xmlNode3.Attributes.GetNamedItem("node").Value;
                            kActionVisualFx.m_offsetPosition.x = float.Parse(xmlNode3.Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
                            kActionVisualFx.m_offsetPosition.y = float.Parse(xmlNode3.Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
                            kActionVisualFx.m_offsetPosition.z = float.Parse(xmlNode3.Attributes.GetNamedItem("z").Value, CultureInfo.InvariantCulture);
                            kActionVisualFx.m_scale = float.Parse(xmlNode3.Attributes.GetNamedItem("scale").Value, CultureInfo.InvariantCulture);
                            kActionVisualFx.m_speed = float.Parse(xmlNode3.Attributes.GetNamedItem("speed").Value, CultureInfo.InvariantCulture);
                            // The auto attribute is optional. When true, OnStart registers the
                            // created effect on the unit.
                            XmlNode xmlNode6 = xmlNode3.Attributes.GetNamedItem("auto");
                            if (null != xmlNode6)
                            {
                                kActionVisualFx.m_auto = bool.Parse(xmlNode6.Value);
                            }

                            // An optional duration is converted from frames. If it is absent, the
                            // field keeps its starting value.
                            xmlNode6 = xmlNode3.Attributes.GetNamedItem("duration");
                            if (null != xmlNode6)
                            {
                                kActionVisualFx.m_duration = float.Parse(xmlNode6.Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            }

                            // Attach defaults to true when the attribute is absent, which matches
                            // the field's initial value.
                            xmlNode6 = xmlNode3.Attributes.GetNamedItem("attach");
                            if (null != xmlNode6)
                            {
                                kActionVisualFx.m_attach = bool.Parse(xmlNode6.Value);
                            }
                            else
                            {
                                kActionVisualFx.m_attach = true;
                            }

                            // The rotation axes are read independently. Any one non-zero axis
                            // sends OnStart to the manager call that takes a rotation.
                            xmlNode6 = xmlNode3.Attributes.GetNamedItem("ax");
                            if (null != xmlNode6)
                            {
                                kActionVisualFx.m_offsetRotation.x = float.Parse(xmlNode6.Value, CultureInfo.InvariantCulture);
                            }

                            xmlNode6 = xmlNode3.Attributes.GetNamedItem("ay");
                            if (null != xmlNode6)
                            {
                                kActionVisualFx.m_offsetRotation.y = float.Parse(xmlNode6.Value, CultureInfo.InvariantCulture);
                            }

                            xmlNode6 = xmlNode3.Attributes.GetNamedItem("az");
                            if (null != xmlNode6)
                            {
                                kActionVisualFx.m_offsetRotation.z = float.Parse(xmlNode6.Value, CultureInfo.InvariantCulture);
                            }

                            m_datas.Add(kActionVisualFx);
                            break;
                        }
                    case "sfx":
                        {
                            KActionSoundFx kActionSoundFx = new KActionSoundFx();
                            kActionSoundFx.m_time = float.Parse(xmlNode3.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            // The name attribute is required, while loop is optional.
                            kActionSoundFx.m_name = xmlNode3.Attributes.GetNamedItem("name").Value;
                            XmlNode xmlNode7 = xmlNode3.Attributes.GetNamedItem("loop");
                            if (xmlNode7 != null)
                            {
                                kActionSoundFx.m_loop = bool.Parse(xmlNode7.Value);
                            }

                            m_datas.Add(kActionSoundFx);
                            break;
                        }
                    case "missile":
                        {
                            KActionMissile kActionMissile = new KActionMissile();
                            kActionMissile.m_time = float.Parse(xmlNode3.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            // The required missile attributes are name, speed, x, y, z, duration
                            // and dvfx. This duration is stored as written, not scaled by frame
                            // time.
                            kActionMissile.m_name = xmlNode3.Attributes.GetNamedItem("name").Value;
                            kActionMissile.m_speed = float.Parse(xmlNode3.Attributes.GetNamedItem("speed").Value, CultureInfo.InvariantCulture);
                            kActionMissile.m_offsetPosition.x = float.Parse(xmlNode3.Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
                            kActionMissile.m_offsetPosition.y = float.Parse(xmlNode3.Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
                            kActionMissile.m_offsetPosition.z = float.Parse(xmlNode3.Attributes.GetNamedItem("z").Value, CultureInfo.InvariantCulture);
                            kActionMissile.m_duration = float.Parse(xmlNode3.Attributes.GetNamedItem("duration").Value, CultureInfo.InvariantCulture);
                            kActionMissile.m_destroyVFxName = xmlNode3.Attributes.GetNamedItem("dvfx").Value;
                            // Enum.Parse matches a member name case-sensitively, or takes a
                            // numeric string. An unknown name throws ArgumentException, and
                            // without the attribute the element is PHYSICAL.
                            XmlNode xmlNode8 = xmlNode3.Attributes.GetNamedItem("element");
                            if (xmlNode8 != null)
                            {
                                kActionMissile.m_element = (eELEMENT)System.Enum.Parse(typeof(eELEMENT), xmlNode8.Value);
                            }
                            else
                            {
                                kActionMissile.m_element = eELEMENT.PHYSICAL;
                            }

                            // Without a type attribute the missile is GUIDED, while STRAIGHT makes
                            // the missile ignore its target when it starts.
                            xmlNode8 = xmlNode3.Attributes.GetNamedItem("type");
                            if (xmlNode8 != null)
                            {
                                kActionMissile.m_type = (eMISSILE_TYPE)System.Enum.Parse(typeof(eMISSILE_TYPE), xmlNode8.Value);
                            }
                            else
                            {
                                kActionMissile.m_type = eMISSILE_TYPE.GUIDED;
                            }

                            // The direction starts as forward, and each of dx, dy and dz
                            // overwrites only its own component. For example, dx="1" alone gives
                            // (1, 0, 1).
                            kActionMissile.m_dir = new Vector3(0f, 0f, 1f);
                            xmlNode8 = xmlNode3.Attributes.GetNamedItem("dx");
                            if (xmlNode8 != null)
                            {
                                kActionMissile.m_dir.x = float.Parse(xmlNode8.Value, CultureInfo.InvariantCulture);
                            }

                            xmlNode8 = xmlNode3.Attributes.GetNamedItem("dy");
                            if (xmlNode8 != null)
                            {
                                kActionMissile.m_dir.y = float.Parse(xmlNode8.Value, CultureInfo.InvariantCulture);
                            }

                            xmlNode8 = xmlNode3.Attributes.GetNamedItem("dz");
                            if (xmlNode8 != null)
                            {
                                kActionMissile.m_dir.z = float.Parse(xmlNode8.Value, CultureInfo.InvariantCulture);
                            }

                            xmlNode8 = xmlNode3.Attributes.GetNamedItem("waitTime");
                            if (xmlNode8 != null)
                            {
                                kActionMissile.m_waitTime = float.Parse(xmlNode8.Value, CultureInfo.InvariantCulture);
                            }

                            // Without a range attribute the field stays 0, which OnStart turns
                            // into a radius of 1.
                            xmlNode8 = xmlNode3.Attributes.GetNamedItem("range");
                            if (xmlNode8 != null)
                            {
                                kActionMissile.m_range = float.Parse(xmlNode8.Value, CultureInfo.InvariantCulture);
                            }

                            xmlNode8 = xmlNode3.Attributes.GetNamedItem("tick_dmg");
                            if (xmlNode8 != null)
                            {
                                kActionMissile.m_isTickDamage = bool.Parse(xmlNode8.Value);
                            }

                            // Without a sound attribute the name stays unset and OnStart plays no
                            // launch sound.
                            xmlNode8 = xmlNode3.Attributes.GetNamedItem("sound");
                            if (xmlNode8 != null)
                            {
                                kActionMissile.m_soundName = xmlNode8.Value;
                            }

                            xmlNode8 = xmlNode3.Attributes.GetNamedItem("dsfx");
                            if (xmlNode8 != null)
                            {
                                kActionMissile.m_destroySound = xmlNode8.Value;
                            }

                            // A node name makes OnStart spawn the missile at that child object
                            // instead of at the rotated offset.
                            xmlNode8 = xmlNode3.Attributes.GetNamedItem("node");
                            if (null != xmlNode8)
                            {
                                kActionMissile.m_nodeName = xmlNode8.Value;
                            }

                            xmlNode8 = xmlNode3.Attributes.GetNamedItem("isSkill");
                            if (null != xmlNode8)
                            {
                                kActionMissile.m_isSkill = bool.Parse(xmlNode8.Value);
                            }

                            // A positive rand value makes OnStart place the missile at random
                            // around the target in x and z.
                            xmlNode8 = xmlNode3.Attributes.GetNamedItem("rand");
                            if (null != xmlNode8)
                            {
                                kActionMissile.m_randomValue = float.Parse(xmlNode8.Value, CultureInfo.InvariantCulture);
                            }

                            m_datas.Add(kActionMissile);
                            break;
                        }
                    case "cam":
                        {
                            KActionCamera kActionCamera = new KActionCamera();
                            // The dist attribute is required and is stored as the camera distance
                            // without scaling.
                            kActionCamera.m_time = float.Parse(xmlNode3.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            kActionCamera.m_distance = float.Parse(xmlNode3.Attributes.GetNamedItem("dist").Value, CultureInfo.InvariantCulture);
                            m_datas.Add(kActionCamera);
                            break;
                        }
                    case "end":
                        {
                            // The end tag gives a KActionComplete entry with m_complete set to
                            // true at its frame.
                            KActionComplete kActionComplete = new KActionComplete();
                            kActionComplete.m_time = float.Parse(xmlNode3.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                            kActionComplete.m_complete = true;
                            m_datas.Add(kActionComplete);
                            break;
                        }
                }
            }
        }
    }
}
