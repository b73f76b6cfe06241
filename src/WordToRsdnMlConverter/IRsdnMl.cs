using System.Runtime.InteropServices;

namespace WordToRsdnMlConverter
{
  /// <summary>
  /// The default interface through which an editor's macro calls RsdnMlAutomation.
  /// </summary>
  [Guid("489B0F0D-BE86-4245-869E-70F51D2EA6FC"), ComVisible(true)]
  public interface IRsdnMl
  {
    string[] Languages { get; }

    IRangeData[] HighlightCodeFragment(string language, string code);

    string[] MakeXmlAndShowPreview(string wordXmlPath, string rsdnXmlPath);

    string MakeTempFileName();

    string MakeRsdnMlFileName(string wordDocFileName);

  } // interface IRsdnMl

} // namespace
