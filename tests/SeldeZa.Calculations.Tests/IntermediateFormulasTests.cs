/*
 * Pins single formulas of IntermediateFormulas to hand-worked numbers. They cover conductivity,
 * outer and inner heat-transfer coefficients, steam pressure and dew point, flow, volume and area,
 * material amounts and costs for straight runs and fittings, and the flange table. Each check
 * calls one formula on a shared instance, except the static CheckValue, and compares its result
 * with a fixed value, mostly within the stated number of decimal places. Where no precision is
 * given, a short expected value such as 10.07 means the formula returns its result already
 * rounded.
 */
using Xunit;

namespace SeldeZa.Calculations.Tests
{
    public class IntermediateFormulasTests
    {
        private readonly IntermediateFormulas formulas = new IntermediateFormulas();

        [Fact]
        public void ConductivityGrowsWithTheWorkingTemperature()
        {
            // (100 + 40)/2 = 70, whatever the outside; 0.036 + 0.0002·70 = 0.05.
            Assert.Equal(70, formulas.F1InsulationAverageTemperature(100, -30));
            // Precision 10 leaves no room for rounding: 0.036 + 0.0002·70 = 0.05 exactly.
            Assert.Equal(0.05, formulas.F2InsulationThermalConductivity(0.036, 0.0002, 70), 10);
            // Ducts average over the outside: (100 + 20)/2 = 60; vessels take a fixed slope of 0.0002.
            Assert.Equal(0.048, formulas.F2InsulationThermalConductivityWrapperDuctwork(0.036, 0.0002, 100, 20), 10);
            // With tV 40 and tN 20 the mean is (40 + 20)/2 = 30, so 0.036 + 0.0002·30 = 0.042, and
            // the 0.001 passed in has no effect.
            Assert.Equal(0.042, formulas.F2InsulationThermalConductivityWrapperCapacity(0.036, 0.001, 40, 20), 10);
        }

        [Theory]
        [InlineData(10, 0.038, 0.038, 0.035)]
        [InlineData(20, 0.039, 0.039, 0.039)]
        [InlineData(100, 0.036, 0.05, 0.05)]
        public void ConductivityWrappersUseFixedValuesUpTo20Degrees(double tV, double withoutCoating, double hot, double cold)
        {
            // At 100 °C this wrapper gives back 0.036 unchanged. The hot and cold wrappers give
            // 0.036 + 0.0002·70 = 0.05, using the mean (100 + 40)/2. At 10 and 20 °C all three
            // return the fixed values in the rows, and only the cold wrapper falls to 0.035 at 10
            // °C.
            Assert.Equal(withoutCoating, formulas.F2InsulationThermalConductivityWrapperForLambdaIsEqualsLambda0Is(0.036, 0.0002, tV, 20), 10);
            Assert.Equal(hot, formulas.F2InsulationThermalConductivityWrapper(0.036, 0.0002, tV, 20), 10);
            Assert.Equal(cold, formulas.F2InsulationThermalConductivityWrapperCold(0.036, 0.0002, tV, 20), 10);
        }

        [Fact]
        public void OuterHeatTransferIsConvectionPlusRadiation()
        {
            // Indoors 1.37·(1000·10/(1.05·D))^0.25: D = 77, 57 and 420 mm.
            Assert.Equal(4.5688, formulas.F6CylindricalSurfaceHeatEmissionByConvectionIndoor(60, 20, 57, 10), 4);
            // The bare 57 mm diameter enters here: 1.37·(10000/(1.05·57))^0.25 = 1.37·3.595 =
            // 4.9255, against 4.5688 for the insulated 77 mm.
            Assert.Equal(4.9255, formulas.F6CylindricalSurfaceHeatEmissionByConvectionIndoorNoDeltaIs(60, 20, 57), 4);
            Assert.Equal(2.9896, formulas.F7FlatSurfaceHeatEmissionByConvectionIndoor(60, 20, 400, 200, 10), 4);
            Assert.Equal(2.86, formulas.F56FlatSurfaceHeatEmissionByConvectionIndoor(60, 20, 500), 2);
            Assert.Equal(3.32, formulas.FAlphaKNForRectulangarCondition(52, 20), 10);
            // Outdoors at 5 m/s and −20 °C: 3.9·5^0.6/(1.05·0.057)^0.2, then 6.25·5^0.8/D^0.2 for D = 400,
            // 600, 750 and 1500.
            Assert.Equal(17.9901, formulas.F8CylindricalSurfaceHeatEmissionByConvectionOutdoor(5, 57), 4);
            Assert.Equal(6.8335, formulas.F9FlatSurfaceHeatEmissionByConvectionOutdoor(5, -20, 400, 200), 4);
            Assert.Equal(6.3012, formulas.F9FlatSurfaceHeatEmissionByConvectionOutdoorCapacity(5, -20, 400, 200), 4);
            Assert.Equal(6.0262, formulas.FFlatSurfaceHeatEmissionByConvectionOutdoorRectulangar(5, -20, 500, 500), 4);
            Assert.Equal(5.2461, formulas.FFlatSurfaceHeatEmissionByConvectionOutdoorCapacity(5, -20, 1000), 4);
            // 5.2·((30 + 273)/100)^4 − ((20 + 273)/100)^4)/10 = 5.506.
            Assert.Equal(5.5060, formulas.F10CoatingHeatEmissionByRadiation(60, 20, 5.2), 4);
            // 4.5688 + 5.5060 = 10.0748 is expected as exactly 10.07, so the sum comes back
            // rounded to two places.
            Assert.Equal(10.07, formulas.F5CoatingHeatEmission(
                formulas.F6CylindricalSurfaceHeatEmissionByConvectionIndoor(60, 20, 57, 10),
                formulas.F10CoatingHeatEmissionByRadiation(60, 20, 5.2)));
            Assert.Equal(0, formulas.FDefaultHeatEmission());
        }

        [Fact]
        public void RadiationFallsBackToBlackCoatingAndInfiniteConvectionCountsAsNone()
        {
            // An emissivity of 0 gives the same result as 5.2, so 5.2 is what the radiation
            // formula takes when the coating value is zero.
            Assert.Equal(formulas.F10CoatingHeatEmissionByRadiation(60, 20, 5.2), formulas.F10CoatingHeatEmissionByRadiation(60, 20, 0));
            // A zero diameter gives infinite convection, which the sum leaves out.
            Assert.Equal(5.51, formulas.F5CoatingHeatEmission(
                formulas.F6CylindricalSurfaceHeatEmissionByConvectionIndoorNoDeltaIs(60, 20, 0), 5.506));
        }

        [Fact]
        public void InnerHeatTransferOfSquareDuctEqualsRoundOfTheSameSize()
        {
            // 0.018·(5·0.2/1.5e-5)^0.8·0.026/0.2 = 16.918.
            Assert.Equal(16.9178, formulas.F11SubstanceHeatEmissionToInsideSurface(5, 0.2, 1.5e-5, 0.026), 4);
            // Both wrappers take velocity in m/s, size in mm and the temperature, and return
            // exactly 24.93, so they round to two places. A 200 mm round duct and a 200×200 mm
            // square duct come out equal.
            Assert.Equal(24.93, formulas.FSubstanceHeatEmissionToInsideSurfaceWrapperCylindric(5, 200, 20));
            Assert.Equal(24.93, formulas.FSubstanceHeatEmissionToInsideSurfaceWrapperRectulangar(5, 200, 200, 20));
        }

        [Fact]
        public void DewPointComesBackFromSaturationPressure()
        {
            Assert.Equal(2.3399, formulas.F14PartialPressureOfSaturatedSteam(20), 4);
            // 60 % of the saturation pressure: 0.6·2.3399 = 1.4039.
            Assert.Equal(1.4039, formulas.F15PartialPressureOfSteam(60, formulas.F14PartialPressureOfSaturatedSteam(20)), 4);
            // At precision 10, F16 must invert F14 at 12.3 °C, so a change to the constants of one
            // breaks this round trip unless the other follows.
            Assert.Equal(12.3, formulas.F16DewPointTemperature(formulas.F14PartialPressureOfSaturatedSteam(12.3)), 10);
            Assert.Equal(12.0, formulas.F16DewPointTemperatureWrapper(20, 60));
            // Saturated air has its own temperature as dew point.
            Assert.Equal(20, formulas.F16DewPointTemperatureWrapper(20, 100));
            // Insulation over surface resistance is 10/(1000·0.04/8) = 2, so the surface is at (2·20 + 5)/3.
            Assert.Equal(15, formulas.FDewPointTemperatureFromKnown(0.04, 20, 5, 10, 8), 10);
        }

        [Fact]
        public void FlowVolumeAreaAndZoneLimit()
        {
            Assert.Equal(2000, formulas.F17MassSubstanceConsumption(2, 1000));
            // 3600·1·0.785·0.1² m³/h of water, and 3600·1·0.2·0.4 m³/h of air at 1.2 kg/m³.
            Assert.Equal(28260, formulas.F17MassSubstanceConsumptionForCylindricalObjectWrapper(1, 1000, 100), 6);
            Assert.Equal(345.6, formulas.F17MassSubstanceConsumptionForRectObjectWrapper(1, 1.2, 200, 400), 6);
            // A vessel of 1000 mm diameter and 2000 mm length: 0.785·1²·2 = 1.57 m³, the volume
            // paired with the 7.85 m² below.
            Assert.Equal(1.57, formulas.F20SubstanceVolume(2000, 1000), 10);
            // Inner diameter 57 − 2·3.5 = 50 mm, so 0.785·0.05² = 0.0019625 m³ of water per metre.
            Assert.Equal(0.0019625, formulas.F22SubstanceVolumeForPipeline(57, 3.5), 10);
            // Side 3.14·1·2 plus two ends 1.57·1·1.
            Assert.Equal(7.85, formulas.F57HeatEmittingCapacityArea(2000, 1000), 2);
            Assert.Equal(40, formulas.MaxSubstanceTemperatureForZoneTemp(2));
            Assert.Equal(150, formulas.MaxSubstanceTemperatureForZoneTemp(1));
        }

        [Fact]
        public void MaterialsAndCostOfAStraightRun()
        {
            // One metre of 57 mm pipe under 20 mm: outer diameter 0.097 m.
            Assert.Equal(0.0035, formulas.VolumePipe1M(10, 100));
            Assert.Equal(0.01, formulas.VolumeRulon1M(10));
            Assert.Equal(3, formulas.F24InsulationTubeLength(3));
            // 57 + 2·20 = 97 mm, and 3.454·0.097·1 = 0.335038 m², where 3.454 = 3.14·1.1.
            Assert.Equal(0.335038, formulas.F25InsulationRollArea(57, 20, 1), 10);
            Assert.Equal(0.013411224, formulas.F31InsulationGlueVolume(20, 57, 1), 10);
            Assert.Equal(1.435038, formulas.F33InsulationTapeLength(57, 20, 1), 10);
            Assert.Equal(5.2, formulas.F34InsulationTapeLengthForFlatSurface(2), 10);
            Assert.Equal(0.425496, formulas.F36CoatingAreaForPipeInsulation(57, 20, 1), 10);
            // These are the 0.055 and 0.125 yearly factors summed in the economics tests' class
            // comment; 1/8 = 0.125.
            Assert.Equal(0.055, formulas.F39InsulationCostPerYear(0.1, 20), 10);
            Assert.Equal(0.125, formulas.F40InvestmentsEfficiency(8));
            // 0.785·(0.097² − 0.057²)·1.1 = 0.785·0.00616·1.1 = 0.00531916 m³. The next line
            // prices this at 5000 for 26.5958.
            Assert.Equal(0.00531916, formulas.F41PipeInsulationMaterialVolume(57, 20), 10);
            Assert.Equal(26.5958, formulas.F46InsulationCost(5000, 0.00531916), 10);
            // Each cost is price times amount: 500·0.012 = 6, 2·1.5 = 3, 100·0.005 = 0.5 and 5·2 =
            // 10.
            Assert.Equal(6, formulas.F47GlueCost(500, 0.012), 10);
            Assert.Equal(3, formulas.F48TapeCost(2, 1.5));
            Assert.Equal(0.5, formulas.F49CleanerCost(100, 0.005), 10);
            Assert.Equal(10, formulas.F50CoatingCost(5, 2));
            Assert.Equal(15, formulas.F45ConstructionCost(1, 2, 3, 4, 5));
            Assert.Equal(5, formulas.F51TransportationCost(0.05, 100), 10);
            // 2·3.77·780/1760 = 3.341591, the same form as the factor step worked out in the
            // economics tests.
            Assert.Equal(3.341591, formulas.F52InstallationCost(2, 3.77, 780), 6);
            Assert.Equal(6, formulas.F44TotalCost(1, 2, 3));
        }

        [Fact]
        public void CleanerComesFromGlueWithoutSizesElseSplitsAt160Millimetres()
        {
            // Given the glue volume alone, cleaner is 0.15 of it, 0.0015. With sizes, 200 mm lies
            // above 160 and gives 0.0057·0.01 = 0.000057. 160 itself falls in the lower branch:
            // 0.002·10 = 0.02.
            Assert.Equal(0.0015, formulas.F35CleanerVolume(0.01), 10);
            Assert.Equal(0.000057, formulas.F35CleanerVolume(0.01, 10, 200), 10);
            Assert.Equal(0.02, formulas.F35CleanerVolume(0.01, 10, 160), 10);
        }

        [Fact]
        public void CheckValueTurnsNaNIntoZeroAndKeepsInfinity()
        {
            // Only NaN is turned into 0; positive infinity passes through unchanged.
            Assert.Equal(0, IntermediateFormulas.CheckValue(double.NaN));
            Assert.Equal(double.PositiveInfinity, IntermediateFormulas.CheckValue(double.PositiveInfinity));
        }

        [Fact]
        public void MaterialsForFittings()
        {
            Assert.Equal(8, formulas.F60NumberOfTerminals(2.5));
            Assert.Equal(0.0470697, formulas.F61AreaInsulationForTee(57, 20, 10), 7);
            Assert.Equal(2.65958, formulas.F62LengthInsulatingTube(57, 20, 10), 7);
            Assert.Equal(0.085, formulas.F63InsulationGlueVolumeForTee(2), 10);
            Assert.Equal(0.0192, formulas.F64CleanerVolumeForTee(2), 10);
            Assert.Equal(8.84, formulas.F65InsulationTapeLengthForTee(2), 10);
            Assert.Equal(6, formulas.F66NumberOfTerminalsForTee(1.5));
            Assert.Equal(0.2, formulas.F67InsulationGlueVolumeForButt(0.5, 2), 10);
            Assert.Equal(0.0081246715, formulas.F68InsulationRollAreaForButt(57, 20), 10);
            // Butt tape for 57 mm under 20 mm equals the one-metre straight-run tape, 1.435038.
            Assert.Equal(1.435038, formulas.F69InsulationTapeLengthForButt(57, 20), 10);
            Assert.Equal(6, formulas.F70NumberOfTerminalsForButt(2));
            // Adapters take the larger end; above 160 mm they follow the roll area 3.454·length·D.
            Assert.Equal(0.331584, formulas.F72InsulationGlueVolumeForConcentricAdapter(20, 200, 100, 2, 1), 10);
            // At 57 mm, glue and tape are twice the straight-run values: 2·0.013411224 and
            // 2·1.435038.
            Assert.Equal(0.026822448, formulas.F72InsulationGlueVolumeForConcentricAdapter(20, 57, 40, 2, 1), 10);
            Assert.Equal(4.310592, formulas.F73InsulationTapeLengthForConcentricAdapter(20, 200, 100, 2, 1), 10);
            Assert.Equal(2.870076, formulas.F73InsulationTapeLengthForConcentricAdapter(20, 57, 40, 2, 1), 10);
            // Cleaner splits as formula 35 does: 0.0057 of the roll area above 160 mm, 0.002 an item at or below.
            Assert.Equal(0.004725072, formulas.F74CleanerVolumeForConcentricAdapter(20, 200, 100, 2, 1), 10);
            Assert.Equal(0.004, formulas.F74CleanerVolumeForConcentricAdapter(20, 57, 40, 2, 1), 10);
            Assert.Equal(1.2, formulas.F75NumberOfTerminalsForConcentricAdapter(20, 200, 100, 2, 1), 10);
            Assert.Equal(8, formulas.F75NumberOfTerminalsForConcentricAdapter(20, 57, 40, 2, 1));
            Assert.Equal(0.0837595, formulas.F76InsulationRollAreaForButt(57, 20, 1), 10);
            Assert.Equal(0.192864, formulas.F77InsulationRollAreaForConcentricAdapter(20, 200, 100, 1), 10);
            Assert.Equal(0.019097166, formulas.F77InsulationRollAreaForConcentricAdapter(20, 57, 40, 1), 10);
            Assert.Equal(0.1048603, formulas.F78InsulationRollAreaForFittings(20, 100, 1), 10);
            Assert.Equal(1.67711796, formulas.F79InsulationRollAreaForTap(10, 400, 1), 10);
            // Tap and tee give the same 0.390038 for 57 mm under 20 mm, 0.055 more than the
            // straight-run roll area 0.335038.
            Assert.Equal(0.390038, formulas.F79InsulationRollAreaForTap(20, 57, 1), 10);
            Assert.Equal(0.390038, formulas.F80InsulationRollAreaForTee(20, 57, 1), 10);
        }

        [Theory]
        // 3.14·(dF·(dF − dN) + 2·bF·dF) in metres, with dF and bF from the flange table.
        [InlineData(15, 0.0310232)]     // 95 mm, 12 mm
        [InlineData(100, 0.1005899)]    // 215 mm, 17 mm
        [InlineData(101, 0.1400126)]    // 245 mm, 19 mm
        [InlineData(1500, 0.5652)]      // beyond the table: 1500 mm, 60 mm
        public void FlangeTableStepsUpAfterEachNominalSize(double dN, double area)
        {
            // Thickness 0 leaves only the flange. For 1500 mm the row gives dF = dN, so the first
            // term is zero and 3.14·2·0.06·1.5 = 0.5652. 100 still uses the 215/17 mm row and 101
            // the next.
            Assert.Equal(area, formulas.F78InsulationRollAreaForFittings(0, dN, 1), 10);
        }
    }
}
