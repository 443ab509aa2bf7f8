/*
 * Base for pin detailing calculators. It stores the pin data, the constraints that supply the
 * limits and the collector that receives failed checks, and leaves ExecuteChecks to each subclass.
 */
using CI.Connections.Data.Detailing;
using CI.Connections.Data.InternalForces;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes;
using IConnector = SyneLin.Connections.Model.IConnector;

namespace PrideZa.ConnectionCheck.Detailing
{
    public abstract class PinDetailingCalculator : IDetailingCalculator
    {
        protected IPinDetailingConstraints PinDetailingConstraints { get; }
        protected IPinDetailingData PinDetailingData { get; }
        protected IDetailingChecks PinDetailingChecks { get; }

        public PinDetailingCalculator(IPinDetailingData detailingData, IPinDetailingConstraints detailingConstraints,
            IDetailingChecks detailingChecks)
        {
            PinDetailingData = detailingData;
            PinDetailingConstraints = detailingConstraints;
            PinDetailingChecks = detailingChecks;
        }

        /// <summary>
        /// Subclasses run their pin checks here and report failures through PinDetailingChecks.
        /// </summary>
        public abstract void ExecuteChecks();
    }
}
