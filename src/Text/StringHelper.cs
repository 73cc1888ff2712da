/*
 * Returns s without any character found in chars, e.g. RemoveChars("a-b c", "- ") gives "abc".
 */
using System.Linq;

namespace Wellazo.Text
{
    public static class StringHelper
    {
        public static string RemoveChars(string s, string chars)
        {
            return new string(s.Where(c => chars.IndexOf(c) < 0).ToArray());
        }
    }
}
