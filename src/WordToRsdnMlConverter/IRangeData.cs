/*
 * One highlighted span exposed to COM: start and end offsets plus a style name.
 */
using System.Runtime.InteropServices;

namespace WordToRsdnMlConverter
{
  [Guid("2728D772-B17D-46F9-8A9F-A91DCD3D98DA"), ComVisible(true)]
  public interface IRangeData
  {
    int Start { get; }

    int End { get; }

    string Style { get; }

  } // interface IRangeData

} // namespace
