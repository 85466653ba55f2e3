/*
 * Holds one level pattern, its difficulty and its lists of traps, targets and golden targets, and
 * builds it from an XML element. Read hands each Trap, Target or GoldenTarget child to a new data
 * structure, whose own Read consumes that child, then appends the result to the matching list. The
 * loop ends at the pattern's closing tag and consumes it, so the caller's reader sits on the next
 * sibling.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using LORROTEC;


[Serializable]
public class CPattern
{
    public CGameData.eDifficultySet m_eDifficulty = CGameData.eDifficultySet.None;
    public bool m_ShowPattern = false;
    public List<CTrapsDataStructure> m_ListOfTraps = null;
    public List<CTargetsDataStructure> m_ListOfTargets = null;
    public List<CGoldenTargetsDataStructure> m_ListOfGoldenTargets = null;

    /// <summary>
    /// The lists are created here so Read can append without null checks; a pattern with no
    /// children still has three empty lists.
    /// </summary>
    public CPattern()
    {
        m_eDifficulty = CGameData.eDifficultySet.None;
        m_ListOfTargets = new List<CTargetsDataStructure>();
        m_ListOfTraps = new List<CTrapsDataStructure>();
        m_ListOfGoldenTargets = new List<CGoldenTargetsDataStructure>();

    }
    public void Read(XmlReader reader)
    {
        reader.MoveToContent();
        // An empty pattern element is stepped over, leaving the difficulty at None and all lists
        // empty.
        if (reader.IsEmptyElement)
        {
            reader.Read();
            return;
        }

        reader.Read();
        // EOF also ends the loop if the document runs out before a closing tag.
        while (!reader.EOF)
        {
            if (reader.IsStartElement())
            {
                // check the element name and deserialize appropriately
                switch (reader.Name)
                {
                    case "Trap":
                        {
                            CTrapsDataStructure script = new CTrapsDataStructure();
                            // The child's Read advances past the whole Trap element, so this loop
                            // must not call Read again before the next IsStartElement check.
                            script.Read(reader);
                            m_ListOfTraps.Add(script);
                        }
                        break;

                    case "Target":
                        {
                            CTargetsDataStructure script = new CTargetsDataStructure();
                            script.Read(reader);
                            m_ListOfTargets.Add(script);
                        }
                        break;

                    case "GoldenTarget":
                        {
                            CGoldenTargetsDataStructure script = new CGoldenTargetsDataStructure();
                            script.Read(reader);
                            m_ListOfGoldenTargets.Add(script);
                        }
                        break;

                    case "PatternDifficulty":
                        {
                            string str = reader.ReadElementContentAsString();
                            // Names are matched exactly, case included; any unrecognised
                            // difficulty name, such as easy in lower case, falls back to VeryEasy.
                            switch (str)
                            {
                                case "VeryEasy":
                                    {
                                        m_eDifficulty = CGameData.eDifficultySet.VeryEasy;
                                    }
                                    break;
                                case "Easy":
                                    {
                                        m_eDifficulty = CGameData.eDifficultySet.Easy;
                                    }
                                    break;
                                case "Medium":
                                    {
                                        m_eDifficulty = CGameData.eDifficultySet.Medium;
                                    }
                                    break;
                                case "Hard":
                                    {
                                        m_eDifficulty = CGameData.eDifficultySet.Hard;
                                    }
                                    break;
                                case "VeryHard":
                                    {
                                        m_eDifficulty = CGameData.eDifficultySet.VeryHard;
                                    }
                                    break;
                                case "OnlyTargets":
                                    {
                                        m_eDifficulty = CGameData.eDifficultySet.OnlyTargets;
                                    }
                                    break;
                                default:
                                     {
                                        m_eDifficulty = CGameData.eDifficultySet.VeryEasy;
                                     }
                                    break;
                            }                        
                        }
                        break;

                    default:
                        // Other elements are skipped whole, without a warning.
                        reader.Skip();
                        break;
                }
            }
            else
            {
                // The first node that is not a start tag is treated as the pattern's end tag;
                // stepping past it ends the pattern.
                reader.Read();
                break;
            }
        }
    }
}
