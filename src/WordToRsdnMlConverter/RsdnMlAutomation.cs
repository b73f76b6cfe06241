/*
 * COM-visible entry point for a host editor. It lists the highlighting languages, turns code into
 * styled character ranges, runs the Word-to-RSDN ML conversion and derives file names.
 * Highlighting marks up the code with the formatter, parses the markup as XML and walks its
 * top-level nodes to turn tags into offset ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Runtime.InteropServices;
using Rsdn.Framework.Formatting;
using Utilities;

namespace WordToRsdnMlConverter
{
  [
    Guid("97FD4A3D-2244-40d2-BF79-B76C1BB0A083"),
    ClassInterface(ClassInterfaceType.None),
    ComVisible(true)
  ]
  public class RsdnMlAutomation : IRsdnMl
  {
    public RsdnMlAutomation()
    {
    }

    /// <summary>
    /// Set after the first Languages read, so the formatter's list is built and sorted only once.
    /// </summary>
    private bool _languagesCached;

    private string[] _languages;

    public string[] Languages
    {
      get
      {
        if (!_languagesCached)
        {
          _languages = FormatterHelper.GetLangInfos()
                                      .Select(langInfo => langInfo.DisplayName)
                                      .OrderBy(name => name)
                                      .ToArray();
          _languagesCached = true;
        }
        return _languages;
      }
    }

    public IRangeData[] HighlightCodeFragment(string language, string code)
    {
      if (code == null)
        throw new ArgumentNullException("code", "The ``NotNull'' contract of parameter ``code'' has been violated. See Automation\\RsdnMlAutomation.n:28:61:28:65: .");

      // CRLF becomes a space plus LF and a lone CR becomes LF, so every line break keeps its
      // length and the range offsets still match the caller's text.
      code = code.Replace("\r\n", " \n").Replace("\r", "\n");

      CodeLangInfo info = default(CodeLangInfo);
      bool found = false;
      foreach (var lang in FormatterHelper.GetLangInfos())
      {
        if (lang.DisplayName == language)
        {
          info = lang;
          found = true;
          break;
        }
      }

      // Reached when no language display name equals the argument exactly; the comparison is
      // case-sensitive.
      if (!found)
        throw new COMException("Не задан или задан неверно язык используемый при подсветке кода: '" + language + "'");

      string markedUpCode = FormatterHelper.MarkupCode(info, Utils.HtmlMangling(code));
      // Wrapping the markup in a root element lets several top-level tags and loose text parse as
      // one document. Whitespace must be preserved or the offsets would shift.
      XElement root = XElement.Parse("<root>" + markedUpCode + "</root>", LoadOptions.PreserveWhitespace);
      var ranges = new List<IRangeData>();
      int position = 0;
      // Example: "<kw>int</kw> x" yields a range from 0 to 3 with style <KEYWORD>, then the text "
      // x" moves position to 5. Nested tags count only as part of their outer element's text.
      foreach (XNode node in root.Nodes())
      {
        var text = node as XText;
        if (text != null)
        {
          position += text.Value.Length;
          continue;
        }

        var element = node as XElement;
        if (element != null)
        {
          int start = position;
          position += element.Value.Length;
          ranges.Add(new RangeData(start, position, TagNameToStyle(element.Name.LocalName)));
        }
      }
      return ranges.ToArray();
    }

    private static string TagNameToStyle(string tagName)
    {
      switch (tagName)
      {
        case "kw":  return "<KEYWORD>";
        case "str": return "<STRING>";
        case "com": return "<COMMENT>";
        default:    return tagName;
      }
    }

    public string[] MakeXmlAndShowPreview(string wordXmlPath, string rsdnXmlPath)
    {
      if (rsdnXmlPath == null)
        throw new ArgumentNullException("rsdnXmlPath", "The ``NotNull'' contract of parameter ``rsdnXmlPath'' has been violated. See Automation\\RsdnMlAutomation.n:63:74:63:85: .");

      if (wordXmlPath == null)
        throw new ArgumentNullException("wordXmlPath", "The ``NotNull'' contract of parameter ``wordXmlPath'' has been violated. See Automation\\RsdnMlAutomation.n:63:42:63:53: .");

      var converter = new RsdnMl.RsdnMl();
      converter.ConvertDocToRsdnMl(wordXmlPath, rsdnXmlPath);
      // The host gets the converter's Errors strings to show, and exceptions from the conversion
      // propagate to it.
      return converter.Errors;
    }

    public string MakeTempFileName()
    {
      return Path.GetTempFileName();
    }

    public string MakeRsdnMlFileName(string wordDocFileName)
    {
      if (wordDocFileName == null)
        throw new ArgumentNullException("wordDocFileName", "The ``NotNull'' contract of parameter ``wordDocFileName'' has been violated. See Automation\\RsdnMlAutomation.n:75:39:75:54: .");

      // Example: report.xml becomes report.rsdnml.xml, while report.doc becomes report.xml; the
      // extension test ignores case.
      if (Path.GetExtension(wordDocFileName).Equals(".xml", StringComparison.InvariantCultureIgnoreCase))
        return Path.ChangeExtension(wordDocFileName, "rsdnml.xml");
      else
        return Path.ChangeExtension(wordDocFileName, ".xml");
    }

  } // class RsdnMlAutomation

} // namespace
