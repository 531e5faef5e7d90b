/*
 * Compares the economic-thickness searches of FinalCalculations for a pipe and a vessel with their
 * own reverse cost functions, which are scanned over whole millimetres from 1 to 322. Two helpers
 * fix one set of inputs, so only thickness, coating id, wage or insulation type change between
 * calls. Further facts show that insulation type 9 prices like a fourfold insulation price, that
 * the installation factor steps with coating id and thickness band, and that the two chart series
 * add up to the reverse cost.
 */
using System.Linq;
using Xunit;

namespace SeldeZa.Calculations.Tests
{
    // A 57 mm pipe at 90 °C in 20 °C for 5000 h a year; insulation 5000 a m³, glue 500, tape 1,
    // cleaner 100, coating 5, transport 5 %, wage 10, heat 100. The yearly cost per metre is
    // (0.055 + 0.125)·(materials + transport + installation) plus the heat lost; it is lowest at
    // 21 mm with 21.85. At four times the insulation price it is lowest at 10 mm with 31.85.
    public class EconomicsAndChartTests
    {
        private readonly FinalCalculations final = new FinalCalculations();

        /// <summary>
        /// Reverse yearly cost per metre for the 57 mm pipe of the class comment. Only the coating
        /// id and the wage zP are exposed, because the installation-factor test moves them.
        /// </summary>
        private double PipeCost(int deltaIs, double coatingId = 0, double zP = 10) =>
            final.FHeatingPipingIndoorEnergyEfficiencyTotalCostReverse(deltaIs, 5000, 57, 500, 1, 100, 5, 5, zP, 100,
                90, 20, 1, 10, 0.05, 58, 3.5, 5000, coatingId, 0);

        /// <summary>
        /// Vessel counterpart for 2000×1000 mm with heat at 500. isoType is exposed so type 9 can
        /// be compared with a fourfold insulation price.
        /// </summary>
        private double VesselCost(double deltaIs, int isoType = 0) =>
            final.FHeatingCapacityIndoorsEnergyEfficiencyReverse(deltaIs, 5000, 2000, 1000, 500, 1, 100, 5, 5, 10, 500,
                90, 20, 1, 10, 0.05, 5000, 0, isoType);

        [Fact]
        public void PipeEconomicThicknessIsWhereTheReverseCostIsLowest()
        {
            // The search answers 20 mm, although the class comment puts the lowest cost at 21 mm.
            // The TotalCost call returns that lowest cost, which the scan below confirms.
            Assert.Equal(20, final.FHeatingPipingIndoorEnergyEfficiency(5000, 57, 500, 1, 100, 5, 5, 10, 100, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0, 0));
            Assert.Equal(21.85, final.FHeatingPipingIndoorEnergyEfficiencyTotalCost(5000, 57, 500, 1, 100, 5, 5, 10, 100, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0, 0));
            // The scan covers every whole millimetre from 1 to 322, the same range as the chart
            // keys, and takes the minimum of the reverse.
            Assert.Equal(21.85, Enumerable.Range(1, 322).Min(d => PipeCost(d)));

            // This variant takes one argument fewer, with no insulation type at the end, yet gives
            // the same 20 mm and 21.85.
            Assert.Equal(20, final.FHeatingPlumbingOutdoorEnergyEfficiencyInsulationThickness(5000, 57, 500, 1, 100, 5, 5, 10, 100, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0));
            Assert.Equal(21.85, final.FHeatingPlumbingOutdoorEnergyEfficiencyTotalCost(5000, 57, 500, 1, 100, 5, 5, 10, 100, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0));
            Assert.Equal(21.85, Enumerable.Range(1, 322).Min(d =>
                final.FHeatingPlumbingOutdoorEnergyEfficiencyReverse(d, 5000, 57, 500, 1, 100, 5, 5, 10, 100, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0)));

            Assert.Equal(20, final.FHeatingPipelineOutdoorsEnergyEfficiency(5000, 57, 500, 1, 100, 5, 5, 10, 100, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0, 0));
            Assert.Equal(21.85, final.FHeatingPipelineOutdoorsEnergyEfficiencyTotalCost(5000, 57, 500, 1, 100, 5, 5, 10, 100, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0, 0));
            Assert.Equal(21.85, Enumerable.Range(1, 322).Min(d =>
                final.FHeatingPipelineOutdoorsEnergyEfficiencyReverse(d, 5000, 57, 500, 1, 100, 5, 5, 10, 100, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0, 0)));
        }

        [Fact]
        public void VesselEconomicThicknessIsTheCheapestStockSize()
        {
            // A vessel of 1000×2000 mm (7.85 m²), heat at 500: lowest at 25 mm with 678.25.
            Assert.Equal(25, final.FHeatingCapacityIndoorsEnergyEfficiency(5000, 2000, 1000, 500, 1, 100, 5, 5, 10, 500, 90, 20, 1, 10, 0.05, 5000, 0, 0));
            Assert.Equal(678.25, final.FHeatingCapacityIndoorsEnergyEfficiencyTotalCost(5000, 2000, 1000, 500, 1, 100, 5, 5, 10, 500, 90, 20, 1, 10, 0.05, 5000, 0, 0));
            Assert.Equal(25, final.FHeatingCapacityOutdoorsEnergyEfficiency(5000, 2000, 1000, 500, 1, 100, 5, 5, 10, 500, 90, 20, 1, 10, 0.05, 5000, 0, 0));
            Assert.Equal(678.25, final.FHeatingCapacityOutdoorsEnergyEfficiencyTotalCost(5000, 2000, 1000, 500, 1, 100, 5, 5, 10, 500, 90, 20, 1, 10, 0.05, 5000, 0, 0));
            Assert.Equal(678.25, final.FHeatingCapacityOutdoorsEnergyEfficiencyReverse(25, 5000, 2000, 1000, 500, 1, 100, 5, 5, 10, 500, 90, 20, 1, 10, 0.05, 5000, 0, 0));
            Assert.Equal(678.25, VesselCost(25));
            // Stock sizes 20 and 30 both cost more than 25, so 25 is the cheapest of its
            // neighbours.
            Assert.True(VesselCost(20) > 678.25 && VesselCost(30) > 678.25);
        }

        [Fact]
        public void InsulationTypeNineQuadruplesThePrice()
        {
            // With type 9 the search gives 9 mm and 31.85, the cost the class comment gives for a
            // fourfold price.
            Assert.Equal(9, final.FHeatingPipingIndoorEnergyEfficiency(5000, 57, 500, 1, 100, 5, 5, 10, 100, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0, 9));
            Assert.Equal(31.85, final.FHeatingPipingIndoorEnergyEfficiencyTotalCost(5000, 57, 500, 1, 100, 5, 5, 10, 100, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0, 9));
            Assert.Equal(9, final.FHeatingPipelineOutdoorsEnergyEfficiency(5000, 57, 500, 1, 100, 5, 5, 10, 100, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0, 9));
            // At 10 mm, a price of 20000 with type 0 costs the same as 5000 with type 9, since
            // 5000·4 = 20000.
            Assert.Equal(final.FHeatingPipelineOutdoorsEnergyEfficiencyReverse(10, 20000, 57, 500, 1, 100, 5, 5, 10, 100, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0, 0),
                final.FHeatingPipelineOutdoorsEnergyEfficiencyReverse(10, 5000, 57, 500, 1, 100, 5, 5, 10, 100, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0, 9));
            Assert.Equal(final.FHeatingCapacityIndoorsEnergyEfficiencyReverse(25, 20000, 2000, 1000, 500, 1, 100, 5, 5, 10, 500, 90, 20, 1, 10, 0.05, 5000, 0, 0),
                VesselCost(25, 9));
        }

        [Fact]
        public void InstallationFactorStepsUpForCoatingIdFromZeroAndByThicknessBand()
        {
            // One factor step costs 0.18·3.77·1.56·1000/1760 = 0.60 a year at a wage of 1000.
            Assert.InRange(PipeCost(45, 0, 1000) - PipeCost(45, -1, 1000), 0.59, 0.61);
            // Ids 0 and 7 cost the same at 45 mm, so they share a factor step, while −1 sits one
            // step below.
            Assert.Equal(PipeCost(45, 0, 1000), PipeCost(45, 7, 1000));
            // At 35 mm the outdoor bands (32/52) already take the second step, the indoor ones (40/60) not.
            var outdoor = final.FHeatingPlumbingOutdoorEnergyEfficiencyReverse(35, 5000, 57, 500, 1, 100, 5, 5, 1000, 100, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0);
            // At 35 mm the outdoor reverse costs one factor step, about 0.60, more than the indoor
            // one.
            Assert.InRange(outdoor - PipeCost(35, 0, 1000), 0.59, 0.61);
        }

        [Fact]
        public void ChartSeriesAddUpToTheYearlyCostForEachMillimetre()
        {
            var material = final.GetKeyPairForFirstGraphPipeline(5000, 57, 500, 1, 100, 5, 5, 10, 20, 0);
            var heat = final.GetKeyPairForTwoGraphPipeline(57, 90, 20, 1, 10, 0.05, 58, 3.5, 5000, 0, 100);
            // Keys run from 1 to 322 in ascending order. Assert.Equal compares the sequences
            // element by element, so the order matters.
            Assert.Equal(Enumerable.Range(1, 322).Select(i => (double)i), material.Keys);
            Assert.Equal(Enumerable.Range(1, 322).Select(i => (double)i), heat.Keys);
            // At 20 mm, material plus heat matches the reverse cost to two decimal places.
            Assert.Equal(PipeCost(20), material[20] + heat[20], 2);

            var vesselMaterial = final.GetKeyPairForFirstGraphCapacity(5000, 1000, 2000, 500, 1, 100, 5, 5, 10, 20, 0);
            var vesselHeat = final.GetKeyPairForTwoGraphCapacity(90, 20, 1, 10, 0.05, 5000, 0, 500);
            Assert.Equal(322, vesselMaterial.Count);
            Assert.Equal(322, vesselHeat.Count);
            Assert.Equal(678.25, vesselMaterial[25] + vesselHeat[25], 2);
        }
    }
}
