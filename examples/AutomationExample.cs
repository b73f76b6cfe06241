// Does the editor macro's part for RsdnMlAutomation. Arguments: language code document.xml
using System;
using System.IO;
using WordToRsdnMlConverter;

static class AutomationExample
{
  static void Main(string[] args)
  {
    try
    {
      var automation = new RsdnMlAutomation();
      foreach (var language in automation.Languages)
        Console.WriteLine(language);
      foreach (var range in automation.HighlightCodeFragment(args[0], args[1]))
        Console.WriteLine(range.Start + " " + range.End + " " + range.Style);
      // The editor saves the document as Word XML into a temp file and converts that.
      var tempFile = automation.MakeTempFileName();
      File.Copy(args[2], tempFile, true);
      var rsdnMlFile = automation.MakeRsdnMlFileName(args[2]);
      var errors = automation.MakeXmlAndShowPreview(tempFile, rsdnMlFile);
      File.Delete(tempFile);
      Console.WriteLine(rsdnMlFile);
      foreach (var error in errors)
        Console.WriteLine(error);
    }
    catch (Exception e)
    {
      Console.WriteLine(e.Message);
    }
  }
}
