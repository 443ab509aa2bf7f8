/*
 * Declares the weld limits in metres: leg-size bounds, a recommended throat and a minimum length
 * read from one weld's data, plus a minimum plate thickness and a ductility throat per connected
 * part, the latter also reading the weld formula factors.
 */
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Code limits for welds; lengths in metres.
    /// </summary>
    public interface IWeldDetailingConstraints
    {
        double GetWeldMinLegSize(IWeldDetailingData weldDetailingData);
        double GetWeldMaxLegSize(IWeldDetailingData weldDetailingData);
        double GetWeldMinLength(IWeldDetailingData weldDetailingData);
        double GetFilletWeldRecommendedMinThroatSize(IWeldDetailingData weldDetailingData);
        double GetMinimumPlateThicknessForWelds(IWeldable connectedPart);
        double GetFilletWeldMinThroatSizeConsideringDuctility(IWeldable connectedPart, IWeldFormulasContext weldCheckResData);
    }
}
