// Stand-in for the maker's framework: namespace CI.Services.Setup.Steel.ECEN.
namespace CI.Services.Setup.Steel.ECEN
{
    public interface ISteelSetupECEN
    {
        double GammaM0 { get; }
    }

    public class SteelSetupECEN : ISteelSetupECEN
    {
        public double GammaM0 { get; set; }
    }
}
