using Xunit;

namespace SeldeZa.Calculations.Tests
{
    public class VesselTests
    {
        private delegate double Cooling(double lambdaIs, double tVPrime, double tVDoublePrime, double tN, double rhoV,
            double cP, double alphaN, double z, double k, double h, double dN, double cN);

        private delegate double FinalTemperature(double deltaIs, double lambdaIs, double tVPrime, double tN,
            double rhoV, double cP, double alphaN, double z, double k, double h, double dN, double cN);

        private readonly FinalCalculations final = new FinalCalculations();

        [Fact]
        public void HeatFlowNormGivesStockThicknessAndReverseGivesFluxBack()
        {
            // 1000·0.04·(40/40 − 1/10) = 36 mm, up to the capacity stock size 40, which lets through
            // 40/(1 + 0.1) = 36.4 W/m².
            Assert.Equal(40, final.FHeatingCapacityIndoorsHeatFlow(0.04, 60, 20, 1, 40, 10));
            Assert.Equal(40, final.FHeatingCapacityIndoorsHeatFlowReverse(60, 20, 1, 36, 0.04, 10));
            Assert.Equal(40, final.FTechnologyCapacityIndoorsHotHeatFlow(0.04, 60, 20, 1, 40, 10));
            Assert.Equal(36.4, final.FTechnologyCapacityIndoorsHotHeatFlowReverse(60, 20, 1, 40, 0.04, 10));
            Assert.Equal(40, final.FTechnologyCapacityInTheRoomColdHeatFlow(0.04, 60, 20, 1, 40, 10));
            Assert.Equal(36.36, final.FTechnologyCapacityInTheRoomColdHeatFlowReverse(0.04, 60, 20, 1, 40, 10));

            // Outdoors, a vessel of 1000 mm at 60 °C and −10 °C: 200 W/m is reached at 43.2 mm, up to 45.
            Assert.Equal(45, final.FHeatingCapacityOutdoorsHeatFlow(60, -10, 1, 15, 1000, 0.04, 200));
            Assert.InRange(final.FHeatingCapacityOutdoorsHeatFlowReverse(45, 60, -10, 1, 15, 1000, 0.04), 190, 200);
            Assert.Equal(45, final.FTechnologyCapacityOutdoorHeatFlow(0.04, 60, -10, 1, 200, 15, 1000));
            Assert.InRange(final.FTechnologyCapacityOutdoorHeatFlowReverse(0.04, 60, -10, 1, 15, 1000, 45), 190, 200);
            Assert.True(final.FTechnologyCapacityOutdoorHeatFlowReverse(0.04, 60, -10, 1, 15, 1000, 40) > 200);
        }

        [Fact]
        public void SurfaceTemperatureNormGivesStockThicknessAndReverseGivesSurfaceTemperature()
        {
            // 1000·(0.04/10)·(36/4) = 36 mm, up to 40; at 36 mm the surface is at 24 °C, at 40 mm at
            // (60 + 10·20)/11 = 23.64 °C.
            Assert.Equal(40, final.FHeatingCapacityIndoorSurfaceTemperature(60, 24, 20, 10, 0.04));
            Assert.Equal(24, final.FHeatingCapacityIndoorSurfaceTemperatureReverse(36, 60, 20, 10, 0.04));
            Assert.Equal(40, final.FTechnologyCapacityIndoorsHotterSurfaceTemperature(60, 24, 20, 10, 0.04));
            Assert.Equal(23.64, final.FTechnologyCapacityIndoorsHotterSurfaceTemperatureReverse(40, 60, 20, 1000, 10, 0.04, 58, 3.5));
        }

        [Fact]
        public void CondensateNormGivesStockThicknessAndReverseGivesHumidity()
        {
            // Cold contents at 5 °C in a 20 °C room, dew point 12 °C: 1000·0.005·7/8 = 4.375 mm, up to 5.
            Assert.Equal(5, final.FTechnologyCapacityInTheRoomIsColdCondensationOnTheOutside(0.04, 5, 20, 12, 8));
            // A surface at the air temperature condenses only at 100 %.
            Assert.Equal(100, final.FTechnologyCapacityInTheRoomIsColdCondensationOnTheOutsideReverse(0.04, 22, 22, 10, 8));
        }

        [Fact]
        public void CoolingNormGivesStockThicknessAndReverseGivesFinalTemperature()
        {
            var searches = new (Cooling Thickness, FinalTemperature Final)[]
            {
                (final.FHeatingContainerIndoorTemperatureChange, final.FHeatingContainerIndoorTemperatureChangeReverse),
                ((a, b, c, d, e, f, g, h, i, j, k, l) => final.FHeatingCapacityAtOpenAirTemperatureChange(a, b, c, d, e, f, g, h, i, j, k, l, 5),
                    final.FHeatingCapacityAtOpenAirTemperatureChangeReverse),
                (final.FTechnologyCapacityIndoorsHotterTemperatureChange, final.FTechnologyCapacityIndoorsHotterTemperatureChangeReverse),
                ((a, b, c, d, e, f, g, h, i, j, k, l) => final.FTechnologyCapacityOutdoorsTemperatureChange(a, b, c, d, e, f, g, h, i, j, k, l, 5),
                    final.FTechnologyCapacityOutdoorsTemperatureChangeReverse),
            };

            foreach (var (thickness, finalTemperature) in searches)
            {
                // 1.57 m³ of water behind 7.85 m² may cool from 60 to 50 °C in 24 h in a 20 °C room:
                // 3.6·35·24·7.85/(1.57·1000·4.19·10) − 1/10 = 0.2609 m²·K/W, 10.4 mm, up to 13.
                Assert.Equal(13, thickness(0.04, 60, 50, 20, 1000, 4.19, 10, 24, 1, 2000, 1000, 5.2));
                Assert.InRange(finalTemperature(13, 0.04, 60, 20, 1000, 4.19, 10, 24, 1, 2000, 1000, 5.2), 51.3, 51.4);
                // Bare and left for a year, the contents end at the room temperature, not below it.
                Assert.Equal(20, finalTemperature(0, 0.04, 60, 20, 1000, 4.19, 10, 8760, 1, 2000, 1000, 5.2));
            }

            // Cold contents at 5 °C may warm to 10 °C: 3.6·(−12.5)·24·7.85/(1.57·1000·4.19·(−5)) − 1/10
            // = 0.1578 m²·K/W, 6.3 mm, up to 10; at 10 mm they reach
            // (2·3.395·5 − 5 + 40)/(2·3.395 + 1) = 8.85 °C, and bare for a year the room temperature, not above it.
            Assert.Equal(10, final.FTechnologyCapacityIndoorsColdTemperatureChange(0.04, 5, 10, 20, 1000, 4.19, 10, 24, 1, 2000, 1000, 5.2));
            Assert.Equal(8.85, final.FTechnologyCapacityIndoorsColdTemperatureChangeReverse(10, 0.04, 5, 20, 1000, 4.19, 10, 24, 1, 2000, 1000, 5.2));
            Assert.Equal(20, final.FTechnologyCapacityIndoorsColdTemperatureChangeReverse(0, 0.04, 5, 20, 1000, 4.19, 10, 8760, 1, 2000, 1000, 5.2));
        }

        [Fact]
        public void CapacityStockListRoundsUpAndEdgesPassThrough()
        {
            // 100·(tV/100 − 0.1) mm, so tV sets the unrounded thickness: 2 and 6 go up to the next
            // capacity size, above 60 only to a whole millimetre, below 1 they stay.
            double Capacity(double tV) => final.FHeatingCapacityIndoorsHeatFlow(0.1, tV, 0, 1, 100, 10);
            Assert.Equal(3, Capacity(12));
            Assert.Equal(10, Capacity(16));
            Assert.Equal(73, Capacity(83.4));
            Assert.Equal(0.5, Capacity(10.5), 6);
        }
    }
}
