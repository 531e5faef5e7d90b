using Xunit;

namespace SeldeZa.Calculations.Tests
{
    public class DuctTests
    {
        private readonly FinalCalculations final = new FinalCalculations();
        private readonly IntermediateFormulas intermediate = new IntermediateFormulas();

        [Fact]
        public void FlatDuctCondensateNormGivesStockSizeAboveTheDewPoint()
        {
            // The flat surface uses 0.038 W/(m·K): 5 °C air in a 20 °C room at 60 % (dew point 12 °C)
            // needs 4.2 mm, up to 5 in the condition list.
            Assert.Equal(5, final.FAirConditioningRectangularDuctIndoorCondensateOutside(0.04, 8, 20, 5, 12));
            Assert.InRange(final.FAirConditioningRectangularDuctIndoorCondensateOutsideReverse(5, 0.04, 8, 20, 5, 12), 61, 70);
        }

        [Fact]
        public void InsideCondensateNormGivesStockSizeAndReverseGivesTheHumidityItAllows()
        {
            // Air at 20 °C and 60 % (dew point 12 °C) inside, −10 °C outside.
            // Flat wall: 1000·0.04·(22/(20·8) − 1/10) = 1.5 mm, up to 3 in the condition list; at 1.5 mm the
            // reverse finds the inner surface at 12 °C again (59.94 % by its own fit), and at 8 mm at
            // (6·20 − 10)/7 = 15.71 °C, the dew point of 76.33 % humidity.
            Assert.Equal(3, final.FAirConditioningRectangularDuctOutdoorsCondensateInside(12, -10, 20, 20, 0.04, 10));
            Assert.Equal(59.94, final.FAirConditioningRectangularDuctOutdoorsCondensateInsideReverse(1.5, -10, 20, 20, 0.04, 10));
            Assert.Equal(76.33, final.FAirConditioningRectangularDuctOutdoorsCondensateInsideReverse(8, -10, 20, 20, 0.04, 10));

            // Round duct of 200 mm: the temperature ratio 22/8 is met at 5.57 mm.
            Assert.Equal(8, final.FAirConditioningCylindricalDuctOutdoorsCondensateInside(12, -10, 20, 20, 200, 0.04, 10, 3, 5.2, 5));
            Assert.InRange(final.FAirConditioningCylindricalDuctOutdoorsCondensateInsideReverse(8, -10, 20, 20, 200, 0.04, 10), 61, 70);
            // With alphaV 40 on 100 mm a 0.01 mm step moves the ratio by about 0.01, past the band around
            // 2.75: 2.746 at 2.78 mm, 2.756 at 2.79 mm, up to 3.
            Assert.Equal(3, final.FAirConditioningCylindricalDuctOutdoorsCondensateInside(12, -10, 20, 40, 100, 0.04, 10, 3, 5.2, 5));

            // The conditioning search works out alphaV (about 16) and alphaN itself; 4.4 mm, up to 5.
            Assert.Equal(5, final.FConditioningDuctCylindricalOutdoorsInsideTheCondensate(12, -10, 20, 0, 200, 0.04, 0, 3, 5.2, 5));
            var alphaN = intermediate.F8CylindricalSurfaceHeatEmissionByConvectionOutdoor(3, 200) +
                         intermediate.F10CoatingHeatEmissionByRadiation(20, -10, 5.2);
            Assert.InRange(final.FConditioningDuctCylindricalOutdoorsInsideTheCondensateReverse(5, 12, -10, 20, 16, 200, 0.041, alphaN), 61, 70);
        }

        [Fact]
        public void AirTemperatureChangeNormGivesStockSizeAndReverseGivesOutletTemperature()
        {
            // 2000 kg/h of air over 20 m from 40 to at least 38 °C, −10 °C outside.
            // 400×200 mm: 1.0531 − 1/10 − 1/4.457 − 0.00003 m²·K/W times 40 gives 29.15 mm, up to 30.
            Assert.Equal(30, final.FAirConditioningRectangularDuctAnOutdoorTemperatureChange(0.04, 40, 38, -10, 1.2, 1.005, 10, 2000, 1, 200, 400, 20));
            Assert.Equal(38, final.FAirConditioningRectangularDuctAnOutdoorTemperatureChangeReverse(0.04, 40, -10, 1.2, 1.005, 10, 2000, 1, 200, 400, 20, 30));
            Assert.Equal(37.9, final.FAirConditioningRectangularDuctAnOutdoorTemperatureChangeReverse(0.04, 40, -10, 1.2, 1.005, 10, 2000, 1, 200, 400, 20, 28));

            // Round duct of 250 mm: 26.7 mm, up to 28.
            Assert.Equal(28, final.FAirConditioninCilindricDuctAnOutdoorTemperatureChange(0.04, 40, 38, -10, 1.2, 1.005, 10, 2000, 1, 250, 20));
            Assert.InRange(final.FAirConditioningCilindricDuctAnOutdoorTemperatureChangeReverse(0.04, 40, -10, 1.2, 1.005, 10, 2000, 1, 250, 20, 28), 38, 39);

            // 500 kg/h over 8 m in a 32 mm duct needs 1.394 m·K/W, passed between 2.23 mm (1.393) and
            // 2.24 mm (1.395); up to 3.
            Assert.Equal(3, final.FAirConditioninCilindricDuctAnOutdoorTemperatureChange(0.04, 40, 38, -10, 1.2, 1.005, 10, 500, 1, 32, 8));

            // Over 200 m no thickness below 120 mm holds the air, and the search reports 121.
            Assert.Equal(121, final.FAirConditioninCilindricDuctAnOutdoorTemperatureChange(0.04, 40, 38, -10, 1.2, 1.005, 10, 2000, 1, 250, 200));
        }

        [Fact]
        public void HeatFlowNormGivesStockSizeWhoseFluxMeetsIt()
        {
            // 400×200 mm at 5 m/s: inner coefficient 15.66, so 40·(50/60 − 0.1 − 1/15.66) = 26.78 mm, up to 28.
            Assert.Equal(28, final.FAirConditioningRectangularDuctOutdoorsHeatFlow(0.04, 40, -10, 1, 60, 10, 5, 400, 200));
            Assert.Equal(28, final.FAirConditioningRectangularDuctIndoorHeatFlow(0.04, 40, -10, 1, 60, 10, 5, 400, 200));
            Assert.Equal(57.88, final.FAirConditioningRectangularDuctOutdoorsHeatFlowReverse(28, 0.04, 40, -10, 1, 10, 5, 400, 200));
            Assert.Equal(57.88, final.FAirConditioningRectangularDuctIndoorHeatFlowReverse(28, 0.04, 40, -10, 1, 10, 5, 400, 200));

            // Round duct of 250 mm, 20 K and 30 W/m: about 17.6 mm, up to 20, which lets through 27.42 W/m.
            Assert.Equal(20, final.FAirConditioningCylindricalDuctIndoorsHeatFlow(40, 20, 1, 8, 250, 0.04, 30));
            Assert.Equal(20, final.FAirConditioningCylindricalDuctOutdoorsHeatFlow(0.04, 40, 20, 1, 30, 8, 250));
            Assert.Equal(27.42, final.FAirConditioningCylindricalDuctIndoorsHeatFlowReverse(20, 40, 20, 1, 8, 250, 0.04));
            Assert.Equal(27.42, final.FAirConditioningCylindricalDuctOutdoorsHeatFlowReverse(20, 0.04, 40, 20, 1, 8, 250));

            // Round duct of 40 mm, λ 0.03 and 10 W/m: 1.992 m·K/W is passed between 5.0 mm (1.981) and
            // 5.1 mm (1.999), a step that skips it to two places and to three; up to 8.
            Assert.Equal(8, final.FAirConditioningCylindricalDuctIndoorsHeatFlow(40, 20, 1, 8, 40, 0.03, 10));
            Assert.Equal(8, final.FAirConditioningCylindricalDuctOutdoorsHeatFlow(0.03, 40, 20, 1, 10, 8, 40));
        }
    }
}
