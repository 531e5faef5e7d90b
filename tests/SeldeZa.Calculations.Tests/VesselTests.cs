using SeldeZa.Calculations;
using Xunit;

namespace SeldeZa.Calculations.Tests
{
    public class VesselTests
    {
        private readonly FinalCalculations final = new FinalCalculations();

        [Fact]
        public void HeatFlowNormGivesStockThicknessAndReverseGivesFluxBack()
        {
            // 1000·0.04·(40/40 − 1/10) = 36 mm, up to the capacity stock size 40.
            Assert.Equal(40, final.FHeatingCapacityIndoorsHeatFlow(0.04, 60, 20, 1, 40, 10));
            Assert.Equal(40, final.FHeatingCapacityIndoorsHeatFlowReverse(60, 20, 1, 36, 0.04, 10));
        }
    }
}
