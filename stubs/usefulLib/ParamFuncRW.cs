// Stand-in for the host program's text splitter (usefulLib).
using System.Collections.Generic;

namespace usefulLib
{
    public class ParamFuncRW : IParamFuncRW
    {
        private readonly List<string> _lines = new List<string>();

        /// <summary>
        /// Splits the text into at most maxLines lines of at most width characters, breaking
        /// after the last separator that fits where there is one; what does not fit is dropped.
        /// </summary>
        public void IInitialW(string text, int width, int maxLines, string separators)
        {
            _lines.Clear();
            var rest = (text ?? "").Trim();
            while (rest.Length > 0 && _lines.Count < maxLines)
            {
                var cut = rest.Length;
                if (rest.Length > width)
                {
                    var separator = rest.Substring(0, width).LastIndexOfAny(separators.ToCharArray());
                    cut = separator >= 0 ? separator + 1 : width;
                }
                _lines.Add(rest.Substring(0, cut).Trim());
                rest = rest.Substring(cut).Trim();
            }
        }

        public uint Count()
        {
            return (uint)_lines.Count;
        }

        public string Get(uint index)
        {
            return _lines[(int)index];
        }
    }
}
