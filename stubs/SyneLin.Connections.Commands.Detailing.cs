// Stand-in for the maker's framework: namespace SyneLin.Connections.Commands.Detailing.
namespace SyneLin.Connections.Commands.Detailing
{
    public interface IDetailingChecksWeld
    {
        bool IsPJPWeld { get; }
        bool UseFilletWeldLegSize { get; }
    }
}
