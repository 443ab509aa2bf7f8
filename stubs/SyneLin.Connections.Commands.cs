// Stand-in for the maker's framework: namespace SyneLin.Connections.Commands.
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
    public static class ConnectedBeamTools
    {
        /// <summary>The name of the plate's beam joined with the plate's number, such as "B1-P3".</summary>
        public static string GetAssemblyNameCombinedWithShortPlateNameWithSequenceNumber(IPlate plate)
        {
            string beamName = (plate.Assembly as IConnectedBeam)?.Name;
            return string.IsNullOrEmpty(beamName) ? "P" + plate.UniqueId : beamName + "-P" + plate.UniqueId;
        }
    }
}
