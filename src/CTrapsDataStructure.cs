/*
 * Holds one trap's placement, trap type, and score and coin values, and fills them from the XML
 * element at the reader's position. Read consumes the start tag, matches each child by name, and
 * stops after the closing tag. That leaves the reader on the next sibling for CPattern's loop. The
 * element names are the same as for targets, with Type choosing WicketPenalty or ScorePenalty.
 */
using System;
using UnityEngine;
using System.Xml;
using LORROTEC;


[Serializable]
public class CTrapsDataStructure
{
    public CHitObjectsBase.eHitObjectType m_eBehaviourType = CHitObjectsBase.eHitObjectType.Static;
    public Vector3 m_vecPosition = Vector3.zero;
    public Vector3 m_vecMoveToPosition = Vector3.zero;
    public float m_TimeToMove = 0.0f;
    public CTrapsTargetManager.eHitObjectsDepth m_eHitObjectDepth;
    /// <summary>
    /// Has no initialiser, so without a recognised Type child it keeps the enum's default value.
    /// </summary>
    public CTraps.eTrapType m_eType;
    /// <summary>
    /// Zero by default, so a trap whose XML omits the Scale children gets a zero scale vector.
    /// </summary>
    public Vector3 m_vecScale = Vector3.zero;
    public Vector3 m_vecRot = Vector3.zero;
    public int m_iScoreToAddOrPenalize = 0;
    public int m_iCoinsToAdd = 0;

    internal void Read(XmlReader reader)
    {
        reader.MoveToContent();
        // An empty element is stepped over, with every field left at its initial value.
        if (reader.IsEmptyElement)
        {
            reader.Read();
            return;
        }

        reader.Read();
        // Only the two positions are reset before parsing; the other fields keep their initial
        // values.
        m_vecPosition = Vector3.zero;
        m_vecMoveToPosition = Vector3.zero;
        String strTrapType = String.Empty;
        
        while (!reader.EOF)
        {
            // IsStartElement skips whitespace first; the first node that is not a start tag is
            // treated as the trap's closing tag.
            if (reader.IsStartElement())
            {
                switch (reader.Name)
                {
                    case "PositionX":
                        // ReadElementContentAsFloat consumes the child element and advances, so
                        // there is no separate Read; text that is not a number throws.
                        m_vecPosition.x = reader.ReadElementContentAsFloat();
                        break;
                    case "PositionY":
                        m_vecPosition.y = reader.ReadElementContentAsFloat();
                        break;

                    case "PositionZ":
                        m_vecPosition.z = reader.ReadElementContentAsFloat();
                        break;

                    case "MovePositionX":
                        m_vecMoveToPosition.x = reader.ReadElementContentAsFloat();
                        break;
                    case "MovePositionY":
                        m_vecMoveToPosition.y = reader.ReadElementContentAsFloat();
                        break;

                    case "MovePositionZ":
                        m_vecMoveToPosition.z = reader.ReadElementContentAsFloat();
                        break;

                    case "BehaviourType":
                        strTrapType = reader.ReadElementContentAsString();
                        // Names other than Static and LinearMovement leave m_eBehaviourType
                        // unchanged.
                        switch (strTrapType)
                        {
                            case "Static":
                                {
                                    m_eBehaviourType = CHitObjectsBase.eHitObjectType.Static;
                                }
                                break;
                            case "LinearMovement":
                                {
                                    m_eBehaviourType = CHitObjectsBase.eHitObjectType.LinearMovement;
                                }
                                break;
                        }
                        break;                      
                    case "HitObjectDepth":
                        strTrapType = reader.ReadElementContentAsString();
                        // Names other than Inner, Outer and Mid leave m_eHitObjectDepth unchanged.
                        switch (strTrapType)
                        {
                            case "Inner":
                                {
                                    m_eHitObjectDepth = CTrapsTargetManager.eHitObjectsDepth.Inner;
                                }
                                break;
                            case "Outer":
                                {
                                    m_eHitObjectDepth = CTrapsTargetManager.eHitObjectsDepth.Outer;

                                    
                                }
                                break;
                            case "Mid":
                                {
                                    m_eHitObjectDepth = CTrapsTargetManager.eHitObjectsDepth.Mid;
                                }
                                break;
                        }
                        break;

                    case "TimeToMove":
                        m_TimeToMove = reader.ReadElementContentAsFloat();
                        break;

                    case "Type":
                        strTrapType = reader.ReadElementContentAsString();
                        // Only WicketPenalty and ScorePenalty are recognised, matched exactly;
                        // other text is ignored without a warning.
                        switch (strTrapType)
                        {
                            case "WicketPenalty":
                                {
                                    m_eType = CTraps.eTrapType.WicketPenalty;
                                }
                                break;
                            case "ScorePenalty":
                                {
                                    m_eType = CTraps.eTrapType.ScorePenalty;
                                }
                                break;
                        }
                        break;
                    
                    case "ScaleX":
                        m_vecScale.x = reader.ReadElementContentAsFloat();
                        break;

                    case "ScaleY":
                        m_vecScale.y = reader.ReadElementContentAsFloat();
                        break;

                    case "ScaleZ":
                        m_vecScale.z = reader.ReadElementContentAsFloat();
                        break;

                    case "RotX":
                        m_vecRot.x = reader.ReadElementContentAsFloat();
                        break;

                    case "RotY":
                        m_vecRot.y = reader.ReadElementContentAsFloat();
                        break;

                    case "RotZ":
                        m_vecRot.z = reader.ReadElementContentAsFloat();
                        break;

                    case "ScoreToAddOrPenalize":
                        // Read as a whole number, as is CoinsToAdd below; non-numeric text throws.
                        m_iScoreToAddOrPenalize = reader.ReadElementContentAsInt();
                        break;

                    case "CoinsToAdd":
                        m_iCoinsToAdd = reader.ReadElementContentAsInt();
                        break;

                    default:
                        // Unlike the target readers, this one skips unknown children silently,
                        // along with all their nested content.
                        reader.Skip();
                        break;
                        
                }
            }
            else
            {
                // Stepping past the closing tag hands the reader back to CPattern on the next
                // sibling.
                reader.Read();
                break;
            }
        }
    }
}
