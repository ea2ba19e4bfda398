using System.Text.RegularExpressions;

namespace RENRIRA.Web45.Code.Component
{
    /// <summary>
    /// Removes HTML tags from a text, so that an export holds the text alone.
    /// </summary>
    public static class HtmlRemoval
    {
        public static string StripTagsRegex(string source)
        {
            return Regex.Replace(source, "<.*?>", string.Empty);
        }
    }
}
