/*
 * Turns a Word 2003 XML file into RSDN ML and records a message for each style reference that maps
 * to no element. ConvertDocToRsdnMl loads the style table into _styleNames, then Blocks walks the
 * body and Run handles each run; both ask ElementName, which also appends to _errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace RsdnMl
{
  /// <summary>
  /// Converts a Word 2003 XML document into RSDN ML: styles named "&lt;X&gt;" give elements X.
  /// </summary>
  public class RsdnMl
  {
    static readonly XNamespace w = "http://schemas.microsoft.com/office/word/2003/wordml";

    /// <summary>
    /// Never cleared, so messages pile up across conversions on one instance.
    /// </summary>
    readonly List<string> _errors = new List<string>();

    /// <summary>
    /// Set by ConvertDocToRsdnMl before Blocks runs; ElementName reads it.
    /// </summary>
    Dictionary<string, string> _styleNames;

    public string[] Errors { get { return _errors.ToArray(); } }

    public int ErrorCount { get { return _errors.Count; } }

    public void ConvertDocToRsdnMl(string wordXmlPath, string rsdnXmlPath)
    {
      // PreserveWhitespace keeps whitespace-only text, such as a lone space between two runs.
      var doc = XDocument.Load(wordXmlPath, LoadOptions.PreserveWhitespace);
      // A repeated styleId makes ToDictionary throw.
      _styleNames = doc.Root.Elements(w + "styles").Elements(w + "style")
                       .ToDictionary(style => (string)style.Attribute(w + "styleId"),
                                     style => (string)style.Element(w + "name").Attribute(w + "val"));
      // The XElement constructor enumerates Blocks here, so all errors exist before Save;
      // DisableFormatting adds no indentation to mixed content.
      new XElement("ARTICLE", Blocks(doc.Root.Element(w + "body"))).Save(rsdnXmlPath, SaveOptions.DisableFormatting);
    }

    /// <summary>
    /// Paragraphs and tables in document order; wrappers such as wx:sect are looked through.
    /// </summary>
    IEnumerable<XElement> Blocks(XElement parent)
    {
      foreach (var element in parent.Elements())
      {
        if (element.Name == w + "p")
        {
          var text = string.Concat(element.Descendants(w + "t").Select(t => t.Value));
          // No RSDN ML style gives P; the paragraph text is passed on only to quote it in error
          // messages.
          yield return new XElement(ElementName(element.Element(w + "pPr"), "pStyle", text) ?? "P",
                                    element.Descendants(w + "r").Select(run => Run(run, text)));
        }
        else if (element.Name == w + "tbl")
          yield return new XElement("TABLE", element.Elements(w + "tr").Select(tr =>
                         new XElement("TR", tr.Elements(w + "tc").Select(tc => new XElement("TD", Blocks(tc))))));
        else
          foreach (var block in Blocks(element))
            yield return block;
      }
    }

    object Run(XElement run, string paragraphText)
    {
      object content = string.Concat(run.Elements().Select(e => e.Name == w + "t" ? e.Value
                                                              : e.Name == w + "tab" ? "\t"
                                                              : e.Name == w + "br" ? "\n" : ""));
      var properties = run.Element(w + "rPr");
      var name = ElementName(properties, "rStyle", paragraphText);
      if (name != null)
        content = new XElement(name, content);
      if (IsOn(properties, "i"))
        content = new XElement("I", content);
      if (IsOn(properties, "b"))
        content = new XElement("B", content);
      return content;
    }

    static bool IsOn(XElement properties, string tag)
    {
      var flag = properties?.Element(w + tag);
      // A bare flag counts as on; only a val of off turns it off.
      return flag != null && (string)flag.Attribute(w + "val") != "off";
    }

    /// <summary>
    /// The element of the style that properties name, or null for no style, "Normal" or an error.
    /// </summary>
    string ElementName(XElement properties, string styleTag, string paragraphText)
    {
      var id = (string)properties?.Element(w + styleTag)?.Attribute(w + "val");
      if (id == null)
        return null;
      string name;
      // An id missing from the style table is used as the name itself.
      if (!_styleNames.TryGetValue(id, out name))
        name = id;
      // Length over 2 rejects the empty <>; <CODE> gives CODE.
      if (name.Length > 2 && name.StartsWith("<") && name.EndsWith(">"))
        return name.Substring(1, name.Length - 2);
      // Any other style is reported with at most 40 characters of its paragraph; Normal passes
      // silently.
      if (name != "Normal")
      {
        var error = "Стиль '" + name + "' не является стилем RSDN ML (абзац: '"
                    + new string(paragraphText.Take(40).ToArray()) + "')";
        Console.WriteLine(error);
        _errors.Add(error);
      }
      return null;
    }

  } // class RsdnMl

} // namespace
