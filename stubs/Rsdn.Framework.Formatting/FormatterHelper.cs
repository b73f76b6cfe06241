// Stand-in for the outside Rsdn.Framework.Formatting library: only the members this project calls,
// handing the highlighting to ColorCode.Core.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using ColorCode;
using ColorCode.Parsing;

namespace Rsdn.Framework.Formatting
{
  public class CodeLangInfo
  {
    internal ILanguage Language;

    public string DisplayName { get { return Language.Name; } }

  } // class CodeLangInfo

  public static class FormatterHelper
  {
    public static IEnumerable<CodeLangInfo> GetLangInfos()
    {
      return Languages.All.Select(language => new CodeLangInfo { Language = language });
    }

    /// <summary>
    /// Takes HTML-mangled code and wraps its keywords, strings and comments in kw, str and com.
    /// </summary>
    public static string MarkupCode(CodeLangInfo info, string code)
    {
      var markup = new Markup();
      markup.Parse(WebUtility.HtmlDecode(code), info.Language);
      return markup.Result.ToString();
    }

    class Markup : CodeColorizerBase
    {
      public readonly StringBuilder Result = new StringBuilder();

      public Markup() : base(null, null)
      {
      }

      public void Parse(string code, ILanguage language)
      {
        languageParser.Parse(code, language, Write);
      }

      protected override void Write(string parsedSourceCode, IList<Scope> scopes)
      {
        int position = 0;
        foreach (var scope in scopes)
        {
          string tag = scope.Name == "Keyword" ? "kw" : scope.Name == "String" ? "str" : scope.Name == "Comment" ? "com" : null;
          if (tag == null)
            continue;
          Result.Append(WebUtility.HtmlEncode(parsedSourceCode.Substring(position, scope.Index - position)));
          Result.Append("<" + tag + ">" + WebUtility.HtmlEncode(parsedSourceCode.Substring(scope.Index, scope.Length)) + "</" + tag + ">");
          position = scope.Index + scope.Length;
        }
        Result.Append(WebUtility.HtmlEncode(parsedSourceCode.Substring(position)));
      }

    } // class Markup

  } // class FormatterHelper

} // namespace
