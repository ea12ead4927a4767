/*
 * A plain XmlSerializer record with three public double fields written under dotted element names.
 */
using System.Xml.Serialization;

class SunLocation
{
    [XmlElement("Sun.Latitude")]
    public double Latitud;
    [XmlElement("Sun.North")]
    public double Norte;
    [XmlElement("Notes")]
    public double Notas;
}
