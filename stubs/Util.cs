// Stand-in for the framework's Util helpers (unix time, filling an object from XML), which no
// registry serves. A class of the global namespace, as the game calls it by the bare name Util.
using System;
using System.Linq;
using System.Xml;
using EasyGame;

public static class Util
{
    /// <summary>Seconds since 1970-01-01 UTC.</summary>
    public static long GetUnixTime(DateTime time)
    {
        return new DateTimeOffset(time.ToUniversalTime()).ToUnixTimeSeconds();
    }

    public static long ToUnixTimestamp(this DateTime time)
    {
        return GetUnixTime(time);
    }

    /// <summary>
    /// Sets each public field/property of o named by a child element of element to the element's
    /// text, read as CSVReader reads a cell.
    /// </summary>
    public static void LoadObjectFromXML(object o, XmlElement element)
    {
        var members = SerializedMembers.Of(o.GetType());
        foreach (var child in element.ChildNodes.OfType<XmlElement>())
        {
            var m = members.FirstOrDefault(x => x.Name == child.Name);
            if (m != null && child.InnerText.Length > 0)
                SerializedMembers.Set(m, o, CSVReader.Parse(child.InnerText, SerializedMembers.TypeOf(m)));
        }
    }
}
