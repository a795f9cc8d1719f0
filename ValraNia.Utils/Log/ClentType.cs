/*
 * Holds the client type that RPALog reads once, in its static constructor, to choose the log
 * folder.
 */
namespace ValraNia.Utils.Log
{
    public class ClentType
    {
        public ClentType() { }
        public static string clientType = "rpa";
    }
}
