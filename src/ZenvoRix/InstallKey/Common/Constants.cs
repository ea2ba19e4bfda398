using System.IO;

namespace ZenvoRix.InstallKey.Common
{
    /// <summary>
    /// The Constants class holds the names the InstallKey classes share: identifier types, the elements of the
    /// keyset factor xml and of the local surety, and the parts of the surety file's name.
    /// </summary>
    public static class Constants
    {
        public const string CttMachine = "Machine";
        public const string CttKeysetName = "KeysetName";
        public const string CttValidationCode = "ValidationCode";
        public const string CttFactorCode = "FactorCode";
        public const string CttLocalSuretyElementName = "LocalSurety";
        public static readonly char CttPathChar = Path.DirectorySeparatorChar;
        public const string CttPtKeyExtension = ".ptkey";
    }
}
