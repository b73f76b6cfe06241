/*
 * Converts one Word 2003 XML file to RSDN ML and writes the result beside it with a .rsdnml.xml
 * extension. The input is the single argument if it names an existing file, otherwise a test
 * document two folders above the executable. The console waits for Enter only when the conversion
 * reports errors or throws.
 */
using System;
using System.IO;
using System.Reflection;

static class Program
{
  static void Main(string[] args)
  {
    // CodeBase is a URI, so LocalPath is used to get a file-system directory.
    var assemblyUri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
    var currentDirectoryName = Path.GetDirectoryName(assemblyUri.LocalPath);
    var wordDocFileName = args.Length == 1 && File.Exists(args[0])
                            ? Path.GetFullPath(args[0])
                            : File.Exists(Path.Combine(currentDirectoryName, "..\\..\\TestData\\TestDoc.xml"))
                              ? Path.Combine(currentDirectoryName, "..\\..\\TestData\\TestDoc.xml")
                              : "";

    // Empty means that neither candidate file exists.
    if (wordDocFileName == "")
    {
      Console.WriteLine("usages: WordToRsdnMlConverter.exe Word2003XmlFileToConvert.xml");
    }
    else
    {
      try
      {
        var converter = new RsdnMl.RsdnMl();
        converter.ConvertDocToRsdnMl(wordDocFileName, Path.ChangeExtension(wordDocFileName, ".rsdnml.xml"));
        if (converter.ErrorCount > 0)
          waitEnter();
      }
      catch (Exception e)
      {
        waitEnter(e);
      }
    }
  }

  static void waitEnter(Exception e = null)
  {
    if (e != null)
    {
      Console.ForegroundColor = ConsoleColor.Red;
      Console.WriteLine(e.Message);
      Console.WriteLine();
      Console.ResetColor();
    }
    Console.WriteLine("Нажмите Enter для завершения работы...");
    Console.ReadLine();
  }
}
