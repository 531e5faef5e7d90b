using Xunit;

namespace SeldeZa.Calculations.Tests
{
    public class MainFormulasTests
    {
        private readonly MainFormulas formulas = new MainFormulas();

        [Fact]
        public void VesselCoolingThicknessAndTimeAreEachOthersReverse()
        {
            // 1.57 m³ of water behind 7.85 m², 60 to 50 °C in 24 h at 20 °C, mean excess 35 K:
            // (3.6·35·24·7.85/(10·1.57·1000·4.19) − 1/10 − 1/1000)·1000·0.04 = 10.3944 mm.
            var deltaIs = formulas.F4PSubstanceTemperatureChangeForCapacity(0.04, 60, 50, 20, 1000, 4.19, 1000, 10, 24, 7.85, 1, 1.57);
            Assert.Equal(10.3944, deltaIs, 4);
            Assert.Equal(24, formulas.F4PSubstanceTemperatureIndoor(deltaIs, 0.04, 10, 1000, 1.57, 1000, 4.19, 60, 50, 20, 7.85, 1), 6);
        }

        [Fact]
        public void FreezingBalanceIsTheGapBetweenNeededAndGivenResistance()
        {
            // 12 h at −20 °C, 0.0019625 m³/m of water at 10 °C, half may freeze: 3.6·12/(uf + sf) = 2.1956
            // needed; 20 mm on a 57×3.5 mm pipe gives 2.4503 m·K/W.
            Assert.Equal(0.2547, formulas.F5СSubstanceFreezingPreventionForPipeline(12, 1, 10, 0, 0.0019625, 1000, 4.19, -20, 50, 334, 10, 57, 20, 0.04, 1000, 3.5, 58), 4);
        }

        [Fact]
        public void DuctLeftSideFlowPerMetreAndVelocity()
        {
            // 3.6·20·49·1.2/(1000·2000·1.005·2) for a 400×200 mm duct; the reverse leaves out 49/2.
            Assert.Equal(1.053134, formulas.F63LeftSideForRectulandarDuctWork(1, 40, 38, -10, 2000, 1.005, 20, 400, 200), 6);
            Assert.Equal(0.042985, formulas.F63LeftSideForRectulandarDuctWorkReverse(1, 40, -10, 2000, 1.005, 20, 400, 200), 6);
            Assert.Equal(83.333333, formulas.F64AboveAmountOfSubstanceToMeterLengthOfPipeline(2000, 1.2, 20), 6);
            Assert.Equal(5.787037, formulas.F66AirFlowRateDuctWork(2000, 1.2, 0.08), 6);
        }
    }
}
