// Stand-in for the maker's framework: namespace SyneLin.Connections.
namespace SyneLin.Connections
{
    public enum CodeType
    {
        EN
    }
}
