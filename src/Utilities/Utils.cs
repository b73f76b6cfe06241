namespace Utilities
{
  static class Utils
  {
    /// <summary>
    /// Escapes only &amp;, &lt; and &gt;: quotes stay, or the highlighter stops seeing string literals.
    /// </summary>
    public static string HtmlMangling(string text)
    {
      return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
    }

  } // class Utils

} // namespace
