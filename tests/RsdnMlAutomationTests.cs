/*
 * Checks RsdnMlAutomation on fresh copies of TestDoc.xml: the entry point, conversion errors, the
 * sorted language list, highlight offsets and output naming.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using WordToRsdnMlConverter;
using Xunit;

public class RsdnMlAutomationTests
{
  // Each copy gets a new name beside the test assembly, so no earlier run's output is read.
  static string CopyOfTestDoc(Func<string, string> edit)
  {
    var path = Path.GetFullPath(Guid.NewGuid() + ".xml");
    File.WriteAllText(path, edit(File.ReadAllText("TestDoc.xml")));
    return path;
  }

  [Fact]
  public void ProgramConvertsDocumentBesideIt()
  {
    var path = CopyOfTestDoc(text => text);
    // The entry point takes the document path alone and must write the result beside it as
    // .rsdnml.xml.
    typeof(RsdnMlAutomation).Assembly.EntryPoint.Invoke(null, new object[] { new[] { path } });
    Assert.Equal("<ARTICLE><H1>Title</H1><P><B>Bold</B> and <I>italic</I></P><CODE><KEYWORD>int</KEYWORD> x;\nx++;</CODE>"
                 + "<TABLE><TR><TD><P>A</P></TD><TD><P>B</P></TD></TR></TABLE></ARTICLE>",
                 XElement.Load(Path.ChangeExtension(path, ".rsdnml.xml")).ToString(SaveOptions.DisableFormatting));
  }

  [Fact]
  public void ConversionReportsStylesThatAreNotRsdnMl()
  {
    // Renaming the styles to Code and Strong leaves two non-RSDN styles, and the code paragraph
    // falls back to P.
    var path = CopyOfTestDoc(text => text.Replace("&lt;CODE&gt;", "Code").Replace("&lt;KEYWORD&gt;", "Strong"));
    var output = path + ".out";
    var errors = new RsdnMlAutomation().MakeXmlAndShowPreview(path, output);
    Assert.Equal(2, errors.Length);
    // The paragraph style is looked up before its runs, so Code is reported first.
    Assert.Contains("'Code'", errors[0]);
    Assert.Contains("int x;", errors[0]);
    Assert.Contains("'Strong'", errors[1]);
    Assert.Contains("<P>int x;\nx++;</P>", File.ReadAllText(output));
  }

  [Fact]
  public void LanguagesAreSorted()
  {
    var languages = new RsdnMlAutomation().Languages;
    Assert.Contains("C#", languages);
    Assert.Equal(languages.OrderBy(name => name), languages);
  }

  [Fact]
  public void HighlightingGivesRangesInEditorOffsets()
  {
    // End is exclusive and CRLF counts as two characters: return covers 15 to 21, and the literal
    // covers the unescaped quote-bracket-quote at 9 to 12.
    var ranges = new RsdnMlAutomation().HighlightCodeFragment("C#", "if (s == \"<\")\r\nreturn; // a & b");
    Assert.Equal(new[] { "0-2 <KEYWORD>", "9-12 <STRING>", "15-21 <KEYWORD>", "23-31 <COMMENT>" },
                 ranges.Select(range => range.Start + "-" + range.End + " " + range.Style));
    // Language names match case-sensitively; an unknown one surfaces as a COMException.
    Assert.Throws<COMException>(() => new RsdnMlAutomation().HighlightCodeFragment("c#", "int x;"));
  }

  [Fact]
  public void RsdnMlFileNameDoesNotOverwriteWordXml()
  {
    // Uppercase XML still counts as xml, so the output gets .rsdnml.xml instead of replacing the
    // input.
    Assert.Equal("a.rsdnml.xml", new RsdnMlAutomation().MakeRsdnMlFileName("a.XML"));
    Assert.Equal("a.xml", new RsdnMlAutomation().MakeRsdnMlFileName("a.doc"));
  }
}
