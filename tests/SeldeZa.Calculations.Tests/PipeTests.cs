/*
 * Pairs each pipe thickness search in FinalCalculations with its reverse and feeds every pair the
 * same inputs, for heat-flux, surface-temperature, temperature-change, frost and condensate norms.
 * Delegate types give methods with long parameter lists one common signature, so a single loop can
 * run each (search, reverse) tuple. Each case asserts the stock thickness the search returns and
 * that the reverse at that thickness meets the norm. The flux, surface and temperature-change
 * loops also show that a thinner layer fails it. Separate facts cover the switch to the
 * logarithmic formula, wind in the technology frost reverse, searches that find nothing, and
 * rounding that goes down for some families and up for others.
 */
using System;
using Xunit;

namespace SeldeZa.Calculations.Tests
{
    public class PipeTests
    {
        /// <summary>
        /// Search signature: the norm qL comes last, and the result is a thickness in mm.
        /// </summary>
        private delegate double HeatFlux(double tV, double tN, double k, double alphaN, double dN, double lambdaIs,
            double deltaSt, double lambdaSt, double qL);

        /// <summary>
        /// Reverse signature: thickness first and no qL; the result is the flux in W/m that the
        /// layer lets through.
        /// </summary>
        private delegate double Flux(double deltaIs, double tV, double tN, double k, double alphaN, double dN,
            double lambdaIs, double deltaSt, double lambdaSt);

        /// <summary>
        /// Takes both the inlet tVPrime and the allowed outlet tVDoublePrime. The reverse below
        /// drops tVDoublePrime, takes the thickness first and returns the outlet temperature.
        /// </summary>
        private delegate double TemperatureChange(double k, double l, double tVPrime, double tVDoublePrime, double tN,
            double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt, double lambdaSt);

        private delegate double OutletTemperature(double deltaIs, double k, double l, double tVPrime, double tN,
            double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt, double lambdaSt);

        /// <summary>
        /// Search and reverse share this signature. For the search, z is the standing time in
        /// hours; for the reverse it is the thickness, and the result is hours.
        /// </summary>
        private delegate double Frost(double z, double k, double tV, double tZ, double rhoV, double cP, double tN,
            double kZ, double rV, double alphaN, double dN, double lambdaIs, double deltaSt, double lambdaSt,
            double omega, double cN);

        /// <summary>
        /// tR is the dew point the surface must stay above. The Humidity reverse also takes tR and
        /// returns the relative humidity in % that the layer allows.
        /// </summary>
        private delegate double Condensate(double dN, double lambdaIs, double alphaN, double tN, double tV, double tR);

        private delegate double Humidity(double deltaIs, double dN, double lambdaIs, double alphaN, double tN,
            double tV, double tR);

        private readonly FinalCalculations final = new FinalCalculations();

        [Fact]
        public void HeatFluxNormGivesThinnestStockSizeWhoseFluxMeetsIt()
        {
            // Every parameter is a double, so a method whose parameter order differed from the
            // delegate would still convert and would silently receive swapped inputs.
            var searches = new (HeatFlux Thickness, Flux Flux)[]
            {
                (final.FHeatingConduitIndoorHeatFlux, final.FHeatingConduitIndoorHeatFluxReverse),
                (final.FHeatingConduitOutdoorHeatFlux, final.FHeatingConduitOutdoorHeatFluxReverse),
                (final.FWaterSupplyConduitOutdoorsColdHeatFlow, final.FWaterSupplyConduitOutdoorsColdHeatFlowReverse),
                (final.FWaterSupplyPipelineIndoorColdHeatFlow, final.FWaterSupplyPipelineIndoorColdHeatFlowReverse),
                (final.FWaterSupplyPipelineIndoorHotHeatFlow, final.FWaterSupplyPipelineIndoorHotHeatFlowReverse),
                (final.FConditioningConduitOutdoorHeatFlux, final.FConditioningConduitOutdoorHeatFluxReverse),
                (final.FConditioningDuctIndoorHeatFlux, final.FConditioningDuctIndoorHeatFluxReverse),
                (final.FTechnologyPipelineIndoorHotHeatFlow, final.FTechnologyPipelineIndoorHotHeatFlowReverse),
                (final.FTechnologyPipelineIndoorColdHeatFlow, final.FTechnologyPipelineIndoorColdHeatFlowReverse),
                (final.FTechnologyPipelineOutdoorsHeatFlow, final.FTechnologyPipelineOutdoorsHeatFlowReverse),
            };

            foreach (var (thickness, flux) in searches)
            {
                // 90 °C in a 20 °C room, 57×3.5 mm steel pipe: the flux falls to 20 W/m at 51.8 mm,
                // so the stock size is 52, and 50 mm lets through more than 20 W/m.
                var deltaIs = thickness(90, 20, 1, 10, 57, 0.05, 3.5, 58, 20);
                // 51.8 mm goes up to the stock size 52.
                Assert.Equal(52, deltaIs);
                // At 52 mm the reverse must fall between 19 and 20 W/m, under the norm of 20.
                Assert.InRange(flux(deltaIs, 90, 20, 1, 10, 57, 0.05, 3.5, 58), 19, 20);
                Assert.True(flux(50, 90, 20, 1, 10, 57, 0.05, 3.5, 58) > 20);
            }
        }

        [Fact]
        public void SurfaceTemperatureNormGivesStockSizeThatKeepsTheSurfaceCoolEnough()
        {
            // Plain Func types suffice at eight parameters. The search order is (tV, allowed
            // surface tP, tN, dN, alphaN, lambdaIs, lambdaSt, deltaSt), with lambdaSt before
            // deltaSt, unlike the flux delegates.
            var searches = new (Func<double, double, double, double, double, double, double, double, double> Thickness,
                Func<double, double, double, double, double, double, double, double, double> Surface)[]
            {
                (final.FHeatingConduitIndoorSurfaceTemperature, final.FHeatingConduitIndoorSurfaceTemperatureReverse),
                (final.FWaterSupplyPipelineIndoorsHotterSurfaceTemperature, final.FWaterSupplyPipelineIndoorsHotterSurfaceTemperatureReverse),
                (final.FTechnologyPipelineIndoorHotterSurfaceTemperature, final.FTechnologyPipelineIndoorHotterSurfaceTemperatureReverse),
            };

            foreach (var (thickness, surface) in searches)
            {
                // 150 °C inside, 45 °C allowed outside: (150 − 45)/(45 − 20) = 4.2 is reached at 16.8 mm.
                var deltaIs = thickness(150, 45, 20, 57, 10, 0.05, 58, 3.5);
                // 16.8 mm goes up to 19. At that size the surface lies between 40 and 45 °C, while
                // 13 mm leaves it above 45.
                Assert.Equal(19, deltaIs);
                Assert.InRange(surface(deltaIs, 150, 20, 57, 10, 0.05, 58, 3.5), 40, 45);
                Assert.True(surface(13, 150, 20, 57, 10, 0.05, 58, 3.5) > 45);
            }
        }

        [Fact]
        public void TemperatureChangeNormGivesStockSizeAndReverseGivesOutletTemperature()
        {
            var searches = new (TemperatureChange Thickness, OutletTemperature Outlet)[]
            {
                (final.FHeatingPipingIndoorTemperatureChange, final.FHeatingPipingIndoorTemperatureChangeReverse),
                (final.FHeatingConduitOutdoorTemperatureChange, final.FHeatingConduitOutdoorTemperatureChangeReverse),
                (final.FWaterSupplyConduitOutdoorsColdTemperatureChange, final.FWaterSupplyConduitOutdoorsColdTemperatureChangeReverse),
                (final.FWaterSupplyConduitIndoorsColdTemperatureChange, final.FWaterSupplyConduitIndoorsColdTemperatureChangeReverse),
                (final.FWaterSupplyConduitIndoorsHotterTemperatureChange, final.FWaterSupplyConduitIndoorsHotterTemperatureChangeReverse),
                (final.FWaterSupplyPipelineIndoorHotTemperatureChange, final.FWaterSupplyPipelineIndoorHotTemperatureChangeReverse),
                (final.FWaterSupplyPipelineOutdoorsColdTemperatureChange, final.FWaterSupplyPipelineOutdoorsColdTemperatureChangeReverse),
                (final.FTechnologyPipelineIndoorHotterTemperatureChange, final.FTechnologyPipelineIndoorHotterTemperatureChangeReverse),
                (final.FTechnologyPipelineIndoorColdTemperatureChange, final.FTechnologyPipelineIndoorColdTemperatureChangeReverse),
                (final.FTechnologyPipelineOutdoorsTemperatureChange, final.FTechnologyPipelineOutdoorsTemperatureChangeReverse),
            };

            foreach (var (thickness, outlet) in searches)
            {
                // 350 kg/h over 100 m may cool from 90 to 85 °C: 3.6·100·67.5/(350·4.19·5) = 3.31 m·K/W,
                // reached at 46.9 mm; 50 mm keeps the outlet at 85.2 °C, 45 mm lets it fall to 84.9 °C.
                Assert.Equal(50, thickness(1, 100, 90, 85, 20, 350, 4.19, 10, 57, 0.05, 3.5, 58));
                // The reverse takes no allowed outlet and returns the outlet itself, here between
                // 85 and 85.5 °C.
                Assert.InRange(outlet(50, 1, 100, 90, 20, 350, 4.19, 10, 57, 0.05, 3.5, 58), 85, 85.5);
                Assert.True(outlet(45, 1, 100, 90, 20, 350, 4.19, 10, 57, 0.05, 3.5, 58) < 85);
            }

            // A 25×2 mm pipe needs the same 3.314 m·K/W, passed between 17.2 mm (3.308) and 17.3 mm (3.317),
            // a step wider than the 0.003 band; 17.3 mm, up to 19.
            Assert.Equal(19, final.FTechnologyPipelineIndoorColdTemperatureChange(1, 100, 90, 85, 20, 350, 4.19, 10, 25, 0.05, 2, 58));
        }

        [Fact]
        public void TemperatureRatioOfTwoSwitchesToTheLogarithmicFormula()
        {
            // (100 − 20)/(60 − 20) = 2: 3.6·100/(37·4.19·ln 2) = 3.35 m·K/W, 47.8 mm, stock 50; just below
            // 2 the mean-temperature form asks 3.6·100·60/(37·4.19·40) = 3.48 m·K/W, 51.3 mm, stock 52.
            Assert.Equal(50, final.FHeatingPipingIndoorTemperatureChange(1, 100, 100, 60, 20, 37, 4.19, 10, 57, 0.05, 3.5, 58));
            // An outlet of 60.01 °C puts the ratio just under 2, so the mean-temperature form
            // applies and asks for more: 52 mm instead of 50.
            Assert.Equal(52, final.FHeatingPipingIndoorTemperatureChange(1, 100, 100, 60.01, 20, 37, 4.19, 10, 57, 0.05, 3.5, 58));
        }

        [Fact]
        public void FrostNormGivesStockSizeThatHoldsTheStandingTime()
        {
            // The same 16.5 mm becomes 20 for heating and technology but 19 for water supply, so
            // these families round to different stock lists.
            var searches = new (Frost Thickness, Frost Hours, double Expected)[]
            {
                (final.FHeatingPlumbingOutdoorsFrostProtection, final.FHeatingPlumbingOutdoorsFrostProtectionReverse, 20),
                (final.FWaterSupplySewerageOutdoorColdFrostProtection, final.FWaterSupplySewerageOutdoorColdFrostProtectionReverse, 19),
                (final.FTechnologyPipeOutdoorsFrostProtection, final.FTechnologyPipeOutdoorsFrostProtectionReverse, 20),
            };

            foreach (var (thickness, hours, expected) in searches)
            {
                // Water at 10 °C standing 12 h at −20 °C with half of it allowed to freeze needs about 16.5 mm.
                var deltaIs = thickness(12, 1, 10, 0, 1000, 4.19, -20, 50, 334, 10, 57, 0.04, 3.5, 58, 1, 5.2);
                Assert.Equal(expected, deltaIs);
                // Given the found thickness, the reverse must return between 12 and 14 hours.
                Assert.InRange(hours(deltaIs, 1, 10, 0, 1000, 4.19, -20, 50, 334, 10, 57, 0.04, 3.5, 58, 1, 5.2), 12, 14);
            }

            // 5 h in a 45×2.5 mm pipe need 1.43 m·K/W, passed between 5.3 mm (1.42) and 5.4 mm (1.44):
            // 5.4 mm, up to 6, which holds the water longer than 5 h.
            Assert.Equal(6, final.FHeatingPlumbingOutdoorsFrostProtection(5, 1, 10, 0, 1000, 4.19, -20, 50, 334, 10, 45, 0.04, 2.5, 58, 1, 5.2));
            // At 6 mm the water holds for between 5 and 6 hours.
            Assert.InRange(final.FHeatingPlumbingOutdoorsFrostProtectionReverse(6, 1, 10, 0, 1000, 4.19, -20, 50, 334, 10, 45, 0.04, 2.5, 58, 1, 5.2), 5, 6);
        }

        [Fact]
        public void TechnologyFrostReverseAddsRadiationSoLessWindGivesMoreTime()
        {
            // Thickness 20 mm and every other input stay fixed; only the wind speed omega changes.
            double Hours(double omega) => final.FTechnologyPipeOutdoorsFrostProtectionReverse(20, 1, 10, 0, 1000, 4.19,
                -20, 50, 334, 10, 57, 0.04, 3.5, 58, omega, 5.2);

            // At omega 1, the value the loop used, the result is 13.45 h. With omega 0 it is 16.81
            // h, so the time grows as omega falls and stays finite at zero.
            Assert.Equal(12.55, Hours(5));
            Assert.Equal(13.45, Hours(1));
            Assert.Equal(13.95, Hours(0.5));
            Assert.Equal(16.81, Hours(0));
        }

        [Fact]
        public void CondensateNormGivesStockSizeWhoseSurfaceStaysAboveTheDewPoint()
        {
            // 4.1 mm becomes 6 for three families and 5 for the cylindrical duct in the room.
            var searches = new (Condensate Thickness, Humidity Allowed, double Expected)[]
            {
                (final.FWaterSupplyPipelineIndoorColdCondensateOutside, final.FWaterSupplyPipelineIndoorColdCondensateOutsideReverse, 6),
                (final.FTechnologyPipelineIndoorColdCondensateOutside, final.FTechnologyPipelineIndoorColdCondensateOutsideReverse, 6),
                (final.FConditioningDuctInTheRoomOutsideTheСondensate, final.FConditioningDuctInTheRoomOutsideTheСondensateReverse, 6),
                (final.FConditioningCylindricalDuctInTheRoomOutsideTheCondensate, final.FConditioningCylindricalDuctInTheRoomOutsideTheCondensateReverse, 5),
            };

            foreach (var (thickness, allowed, expected) in searches)
            {
                // Water at 5 °C in a 20 °C room at 60 %, dew point 12 °C: the surface reaches it at 4.1 mm;
                // the stock size then allows a humidity above 60 %.
                var deltaIs = thickness(57, 0.04, 8, 20, 5, 12);
                Assert.Equal(expected, deltaIs);
                // The stock size must allow more than the 60 % the dew point came from, up to 70.
                Assert.InRange(allowed(deltaIs, 57, 0.04, 8, 20, 5, 12), 61, 70);
            }
        }

        [Fact]
        public void SearchesThatFindNothingGiveZeroOrThrow()
        {
            // No thickness up to 322 mm brings the flux down to 0.1 W/m.
            Assert.Equal(0, final.FHeatingConduitIndoorHeatFlux(90, 20, 1, 10, 57, 0.05, 3.5, 58, 0.1));
            // A dew point above the room temperature is never reached by the surface.
            Assert.Throws<InvalidOperationException>(() =>
                final.FWaterSupplyPipelineIndoorColdCondensateOutside(57, 0.04, 8, 20, 5, 21));
        }

        [Fact]
        public void StockRoundingBandsRoundHeatingAndTechnologyPipesDownButWaterAndSurfaceSearchesUp()
        {
            // The norm is the flux of a 14 mm layer, so each search finds about 14 mm.
            var qL = final.FHeatingConduitOutdoorHeatFluxReverse(14, 90, 20, 1, 10, 57, 0.05, 3.5, 58);
            // A norm set by the flux of a 14 mm layer gives 13 from the heating and technology
            // searches, the stock size below.
            Assert.Equal(13, final.FHeatingConduitOutdoorHeatFlux(90, 20, 1, 10, 57, 0.05, 3.5, 58, qL));
            Assert.Equal(13, final.FTechnologyPipelineIndoorHotHeatFlow(90, 20, 1, 10, 57, 0.05, 3.5, 58, qL));
            // The water-supply search on the same norm goes up to 19.
            Assert.Equal(19, final.FWaterSupplyPipelineIndoorHotHeatFlow(90, 20, 1, 10, 57, 0.05, 3.5, 58, qL));

            var tP = final.FHeatingConduitIndoorSurfaceTemperatureReverse(14, 150, 20, 57, 10, 0.05, 58, 3.5);
            // Given the surface temperature of a 14 mm layer, the surface search also goes up to
            // 19.
            Assert.Equal(19, final.FHeatingConduitIndoorSurfaceTemperature(150, tP, 20, 57, 10, 0.05, 58, 3.5));
        }
    }
}
