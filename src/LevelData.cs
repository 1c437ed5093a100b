using System.Xml.Serialization;

/// <summary>
/// One row of Level.xml: the exp a hero level needs and the diamond price of a fast level-up.
/// </summary>
public class LevelData
{
    [XmlAttribute] public int Level;
    [XmlAttribute] public int Exp;
    [XmlAttribute] public int Diamond;
}
