// Stand-in for the maker's framework: namespace AnalysisModelCreatorConnection.
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Model;

namespace AnalysisModelCreatorConnection
{
    public static class AnalysisModelCreatorOperations
    {
        /// <summary>fu of the weld's own material; 0 when it is not steel.</summary>
        public static double GetWeldMaterialFu(IOpenWeld weld) => (weld.Material as IMatSteel)?.GetFu(weld.Size) ?? 0;
    }
}
