/*
 * Immutable holder for one highlighted span: its start and end character offsets and the style
 * name applied to it.
 */
using System.Runtime.InteropServices;

namespace WordToRsdnMlConverter
{
  [ComVisible(false)]
  class RangeData : IRangeData
  {
    public RangeData(int start, int end, string style)
    {
      Start = start;
      End = end;
      Style = style;
    }

    public int Start { get; private set; }

    public int End { get; private set; }

    public string Style { get; private set; }

  } // class RangeData

} // namespace
