/*
 * Computes insulation thicknesses for pipes, for cylinders given by dN and h, and for round and
 * rectangular ducts, and for a given thickness the matching heat flow, temperature, time,
 * percentage or cost figure. Thickness methods either solve a closed form or scan candidate
 * thicknesses. A scan stores each thickness with the value MainFormulas or IntermediateFormulas
 * returns for it, then takes the entry with the smallest value, the closest value not above a
 * target, or the first that passes a test. The chosen thickness then goes through IsolationRound
 * or IsolationRoundSpecial, which snap it to the stock list named by a typeCalc string. The
 * economic methods price insulation, glue, tape, cleaner, coating, transport and installation for
 * each candidate through private search helpers, after isoType 9 has multiplied bV by four. Apart
 * from the two shared formula objects no state is kept between calls, so the public methods can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldeZa.Calculations
{
    public class FinalCalculations
    {
        /// <summary>
        /// Created once for the class and shared by every FinalCalculations instance; every
        /// thickness search and reverse method reaches the main formulas through this one object.
        /// </summary>
        private static readonly MainFormulas MainFormulas = new MainFormulas();
        /// <summary>
        /// Also shared by all instances; it supplies the cost pieces, volumes, lengths and areas
        /// that the economic searches combine for every candidate thickness.
        /// </summary>
        private static readonly IntermediateFormulas IntermediateFormulas = new IntermediateFormulas();

        #region Функции округления

        /// <summary>
        /// Округление дельтаИз при заводской изоляции (тип изоляции: трубная)
        /// </summary>
        /// <param name="formulResult"></param>
        /// <param name="typeCalc"></param>
        /// <returns></returns>
        private double IsolationRound(double formulResult, string typeCalc)
        {
            // Snaps a computed thickness to a stock size for typeCalc. Above 60 it returns a whole
            // number, below 1 it returns the value unchanged, and from 1 to 60 it takes the first
            // list entry not below the value, e.g. 36 with "capacity" gives 40. NaN fails every
            // comparison, so it passes both early returns, matches no entry and comes back as 0.
            double returnResult = 0;

            // Math.Round without a mode rounds halves to even, so 60.5 becomes 60 and 61.5 becomes
            // 62; 60 itself is not above 60 and goes to the list lookup instead.
            if (formulResult > 60)
            {
                returnResult = Math.Round(formulResult, 0);
                return returnResult;
            }

            // Only the lower bound can still trigger, since values above 60 already returned; zero
            // and negative results, such as the 0 a search returns when it finds nothing, pass
            // through as they are.
            if (formulResult < 1 || formulResult > 60)
            {
                return formulResult;
            }

            // A one-element list holding 0 that every listed typeCalc replaces; with any other
            // typeCalc the lookup below finds no entry at or above a value from 1 to 60 and the
            // method returns 0.
            var arrayZnIsoSize = new List<double> { returnResult };
            switch (typeCalc)
            {
                case "water":
                case "conditionPipe":
                    arrayZnIsoSize = new List<double> { 6, 9, 13, 19, 20, 25, 32, 40, 42, 45, 50, 52, 55, 60 };
                    break;
                case "heatingPipe":
                    arrayZnIsoSize = new List<double> { 6, 9, 13, 19, 20, 25, 32, 40, 42, 45, 50, 52, 55, 60 };
                    // heatingPipe first tries fixed bands that can round down, e.g. 10.5 falls in
                    // (6, 12] and gives 9, where the list lookup would give 13; values up to 6 and
                    // from 43 to 60 fall through to the list.
                    if (formulResult > 6 && formulResult <= 12)
                    {
                        returnResult = 9;
                        return returnResult;
                    }

                    if (formulResult > 12 && formulResult <= 16)
                    {
                        returnResult = 13;
                        return returnResult;
                    }

                    if (formulResult > 16 && formulResult <= 23)
                    {
                        returnResult = 20;
                        return returnResult;
                    }

                    if (formulResult > 23 && formulResult <= 28)
                    {
                        returnResult = 25;
                        return returnResult;
                    }

                    if (formulResult > 28 && formulResult <= 35)
                    {
                        returnResult = 32;
                        return returnResult;
                    }

                    if (formulResult > 35 && formulResult <= 43)
                    {
                        returnResult = 40;
                        return returnResult;
                    }

                    break;
                case "heatingPipeEffect":
                case "technologyPipeHot":
                case "technologyPipeOutdoor":
                    // The same six bands as heatingPipe, so both band sets give equal results for
                    // equal input; the list assignment below is only reached for values up to 6 or
                    // above 43, e.g. 44 gives 45 and 5.2 gives 6.
                    if (formulResult > 6 && formulResult <= 12)
                    {
                        returnResult = 9;
                        return returnResult;
                    }

                    if (formulResult > 12 && formulResult <= 16)
                    {
                        returnResult = 13;
                        return returnResult;
                    }

                    if (formulResult > 16 && formulResult <= 23)
                    {
                        returnResult = 20;
                        return returnResult;
                    }

                    if (formulResult > 23 && formulResult <= 28)
                    {
                        returnResult = 25;
                        return returnResult;
                    }

                    if (formulResult > 28 && formulResult <= 35)
                    {
                        returnResult = 32;
                        return returnResult;
                    }

                    if (formulResult > 35 && formulResult <= 43)
                    {
                        returnResult = 40;
                        return returnResult;
                    }

                    arrayZnIsoSize = new List<double> { 6, 9, 13, 19, 20, 25, 32, 40, 42, 45, 50, 52, 55, 60 };
                    break;
                case "capacity":
                    // The capacity list starts at 3, so anything from 1 up to 3 becomes 3, e.g.
                    // 2.4 gives 3; between 50 and 60 only 53 and 60 are available.
                    arrayZnIsoSize = new List<double> { 3, 5, 10, 13, 15, 19, 20, 25, 30, 33, 35, 40, 45, 50, 53, 60 };
                    break;
                case "condition":
                    // The condition list has finer steps than the pipe list at small sizes, e.g. 6
                    // gives 8 and 21 gives 23.
                    arrayZnIsoSize = new List<double>
                        { 3, 5, 8, 10, 15, 20, 23, 25, 28, 30, 33, 35, 40, 45, 50, 55, 60 };
                    break;
                case "technologyPipeCold":
                    arrayZnIsoSize = new List<double> { 6, 9, 13, 19, 20, 25, 32, 40, 42, 45, 50, 52, 55, 60 };
                    break;
            }

            // Each list is ascending, so the first entry not below formulResult is the smallest
            // stock size that covers it, and the loop breaks on that first match; 60 matches the
            // last entry of every list.
            foreach (var item in arrayZnIsoSize.Where(item => formulResult <= item))
            {
                returnResult = item;
                break;
            }

            // Still 0 here only when nothing matched, which for a value from 1 to 60 happens with
            // the placeholder list or with NaN.
            return returnResult;
        }

        /// <summary>
        /// Same thresholds as IsolationRound without the down-rounding bands: every value from 1 to
        /// 60 goes up to the next stock size, e.g. 10.5 under "heatingPipe" gives 13 here, where
        /// IsolationRound gives 9.
        /// </summary>
        private double IsolationRoundSpecial(double formulResult, string typeCalc)
        {
            double returnResult = 0;

            if (formulResult > 60)
            {
                returnResult = Math.Round(formulResult, 0);
                return returnResult;
            }

            if (formulResult < 1 || formulResult > 60)
            {
                return formulResult;
            }

            // All pipe types share the same fourteen-size list here; only capacity and condition
            // use other lists, and any other typeCalc keeps this placeholder and yields 0 for
            // values from 1 to 60.
            var arrayZnIsoSize = new List<double> { returnResult };
            switch (typeCalc)
            {
                case "water":
                case "conditionPipe":
                    arrayZnIsoSize = new List<double>
                        { 6, 9, 13, 19, 20, 25, 32, 40, 42, 45, 50, 52, 55, 60 };
                    break;
                case "heatingPipe":
                    arrayZnIsoSize = new List<double>
                        { 6, 9, 13, 19, 20, 25, 32, 40, 42, 45, 50, 52, 55, 60 };
                    break;
                case "heatingPipeEffect":
                case "technologyPipeHot":
                case "technologyPipeOutdoor":
                    arrayZnIsoSize = new List<double>
                        { 6, 9, 13, 19, 20, 25, 32, 40, 42, 45, 50, 52, 55, 60 };
                    break;
                case "capacity":
                    arrayZnIsoSize = new List<double>
                        { 3, 5, 10, 13, 15, 19, 20, 25, 30, 33, 35, 40, 45, 50, 53, 60 };
                    break;
                case "condition":
                    arrayZnIsoSize = new List<double>
                        { 3, 5, 8, 10, 15, 20, 23, 25, 28, 30, 33, 35, 40, 45, 50, 55, 60 };
                    break;
                case "technologyPipeCold":
                    arrayZnIsoSize = new List<double>
                        { 6, 9, 13, 19, 20, 25, 32, 40, 42, 45, 50, 52, 55, 60 };
                    break;
            }

            foreach (var item in arrayZnIsoSize.Where(item => formulResult <= item))
            {
                returnResult = item;
                break;
            }

            return returnResult;
        }

        #endregion

        #region Формулы 4.4.1 Расчет экономической эффективности трубной изоляции

        /// <summary>
        /// 4.4.1.8	Экономическая эффективность, производимая трубной изоляцией (в пределах помещения)
        /// </summary>
        /// <param name="bV">стоимость изоляции</param>
        /// <param name="dN">диаметр трубы</param>
        /// <param name="bKl">стоимость клея</param>
        /// <param name="bL">стоимость ленты</param>
        /// <param name="bOch">стоимость очистителя</param>
        /// <param name="bPokr">стоимость покрытия</param>
        /// <param name="kTr">коэффициент транспортировки</param>
        /// <param name="zP">заработная плата</param>
        /// <param name="bE">цена 1 кВт энергии</param>
        /// <param name="tV">температура в трубе</param>
        /// <param name="tN">температура наружного воздуха</param>
        /// <param name="k">число часов в год</param>
        /// <param name="alphaN">коэффициент теплоотдачи от поверхности изоляции на наружный воздух</param>
        /// <param name="lambdaIs">коэффициент теплопроводности изоляционного материала</param>
        /// <param name="lambdaSt">коэффициент теплопроводности стенки трубы</param>
        /// <param name="deltaSt">толщина стенки трубы</param>
        /// <param name="z">количество дней эксплуатации в году</param>
        /// <param name="coatingId">коэффициент покрытия</param>
        /// <param name="isoType">тип изоляции</param>
        /// <returns></returns>
        public double FHeatingPipingIndoorEnergyEfficiency(double bV, double dN, double bKl, double bL, double bOch,
            double bPokr, double kTr, double zP, double bE, double tV
            , double tN, double k, double alphaN, double lambdaIs, double lambdaSt, double deltaSt, double z,
            double coatingId, int isoType)
        {
            #region Доработки по п.4.1.1. Расчета экономической эффективности

            // isoType 9 prices every candidate thickness at four times bV before the search; other
            // isoType values leave bV as passed.
            if (isoType == 9)
            {
                bV *= 4;
            }

            #endregion

            // F0CDefault scans whole thicknesses 1 to 322 and returns the pair with the smallest
            // efficiency value; Key is that thickness, or 0 when every value was NaN.
            var deltaIsVal = F0CDefault(bV, dN, bKl, bL, bOch, bPokr, kTr, zP, bE, tV, tN, k, alphaN, lambdaIs,
                lambdaSt, deltaSt, z, coatingId).Key;
            // Rounded to two places before snapping; a whole-number Key is unchanged by this.
            deltaIsVal = Math.Round(deltaIsVal, 2);
            // heatingPipeEffect uses the same bands as heatingPipe; a 0 from the all-NaN case
            // stays 0 because values below 1 are returned unchanged.
            return IsolationRound(deltaIsVal, "heatingPipeEffect");
        }

        public double FHeatingPipingIndoorEnergyEfficiencyTotalCost(double bV, double dN, double bKl, double bL,
            double bOch,
            double bPokr, double kTr, double zP, double bE, double tV
            , double tN, double k, double alphaN, double lambdaIs, double lambdaSt, double deltaSt, double z,
            double coatingId, int isoType)
        {
            #region Доработки по п.4.1.1. Расчета экономической эффективности

            // Applied here too so this total is priced like the thickness method above with the
            // same isoType.
            if (isoType == 9)
            {
                bV *= 4;
            }

            #endregion

            // Value is the smallest efficiency value from the same F0CDefault search that
            // FHeatingPipingIndoorEnergyEfficiency takes its Key from, rounded to two places.
            return Math.Round(F0CDefault(bV, dN, bKl, bL, bOch, bPokr, kTr, zP, bE, tV, tN, k, alphaN, lambdaIs,
                lambdaSt, deltaSt, z, coatingId).Value, 2);
        }

        public double FHeatingPipingIndoorEnergyEfficiencyTotalCostReverse(double deltaIs, double bV, double dN,
            double bKl, double bL, double bOch,
            double bPokr, double kTr, double zP, double bE, double tV
            , double tN, double k, double alphaN, double lambdaIs, double lambdaSt, double deltaSt, double z,
            double coatingId, int isoType)
        {
            #region Доработки по п.4.1.1. Расчета экономической эффективности

            // Same isoType 9 price increase as the search methods, so a given thickness is priced
            // with the same bV.
            if (isoType == 9)
            {
                bV *= 4;
            }

            #endregion

            // True for zero and positive coatingId; it then selects the higher installation factor
            // in each band.
            var coatingIdNotNegative = coatingId >= 0;

            // Both factors come from constant arguments, so they are equal on every call and in
            // every method of this class.
            var investmentRecoveryTime = IntermediateFormulas.F39InsulationCostPerYear(0.1, 20);
            var investmentsEfficiency = IntermediateFormulas.F40InvestmentsEfficiency(8);

            // The three branches cover every number, so the factor stays 0 only for a NaN deltaIs;
            // bands here break at 40 and 60, whereas F0CDefault uses 40 and 65 for tV up to 95 and
            // dN up to 110, so a thickness of 62 gets factor 2 there and 3 here without coating.
            double installationFactor = 0;
            if (deltaIs <= 40)
            {
                installationFactor = coatingIdNotNegative ? 2 : 1;
            }
            else if (deltaIs > 40 && deltaIs <= 60)
            {
                installationFactor = coatingIdNotNegative ? 3 : 2;
            }
            else if (deltaIs > 60)
            {
                installationFactor = coatingIdNotNegative ? 4 : 3;
            }

            // Computed once because it feeds both the glue cost and the cleaner volume below.
            var glueVolume = IntermediateFormulas.F31InsulationGlueVolume(deltaIs, dN, 1);
            // Construction cost is the five material costs combined by F45: insulation priced on
            // the F41 volume, glue, tape on the F33 length, cleaner on the F35 volume and coating
            // on the F36 area.
            var constructionCost = IntermediateFormulas.F45ConstructionCost(
                IntermediateFormulas.F46InsulationCost(bV, IntermediateFormulas.F41PipeInsulationMaterialVolume(
                    dN, deltaIs)),
                IntermediateFormulas.F47GlueCost(bKl, glueVolume),
                IntermediateFormulas.F48TapeCost(bL, IntermediateFormulas.F33InsulationTapeLength(dN, deltaIs, 1)),
                IntermediateFormulas.F49CleanerCost(bOch, IntermediateFormulas.F35CleanerVolume(glueVolume, -1, -1)),
                IntermediateFormulas.F50CoatingCost(bPokr,
                    IntermediateFormulas.F36CoatingAreaForPipeInsulation(dN, deltaIs, 1)));
            // Transport is charged as kTr percent of the material cost, e.g. kTr 5 adds 0.05 of
            // constructionCost.
            var totalCost = IntermediateFormulas.F44TotalCost(constructionCost,
                IntermediateFormulas.F51TransportationCost(kTr / 100, constructionCost),
                IntermediateFormulas.F52InstallationCost(installationFactor, 3.77, 1.56 * zP));
            // The same efficiency call the search makes in F0CDefault, with the given deltaIs in
            // place of the scanned thickness and 1000 in the same position.
            var returnVal = MainFormulas.F0CEfficiencyForCylindricalSurface(investmentRecoveryTime, investmentsEfficiency, totalCost, bE, z,
                tV, tN, k, dN, deltaIs, alphaN, lambdaIs, 1000, lambdaSt, deltaSt);

            // Only the rounded efficiency value is returned; deltaIs itself is not snapped to a
            // stock size here.
            return Math.Round(returnVal, 2);
        }

        #endregion

        #region Формулы 4.4.2 Расчет в пределах помещения (или шахты) на теплоэффективность трубной изоляции

        /// <summary>
        /// 4.4.2.1 Тепловой поток по наружной поверхности тепловой изоляции
        /// </summary>
        /// <param name="tV"></param>
        /// <param name="tN"></param>
        /// <param name="k"></param>
        /// <param name="alphaN"></param>
        /// <param name="dN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="deltaSt"></param>
        /// <param name="lambdaSt"></param>
        /// <param name="qL"></param>
        /// <returns></returns>
        public double FHeatingConduitIndoorHeatFlux(double tV, double tN, double k, double alphaN
            , double dN, double lambdaIs, double deltaSt, double lambdaSt, double qL)
        {
            // Maps each candidate thickness to its F1C value; this scan starts at 0, where the
            // other heat-flux scans start at 0.1.
            var dictVal = new Dictionary<double, double>();
            // Repeated addition of 0.1 drifts, so keys are only close to tenths, e.g. the key
            // after 0.2 is 0.30000000000000004; the result is rounded to two places before
            // snapping.
            for (double i = 0; i <= 322; i += 0.1)
            {
                // deltaSt and lambdaSt are passed so F1C includes the wall for every candidate.
                dictVal.Add(i, MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, i,
                    lambdaIs, 1000, deltaSt, lambdaSt));
            }

            // Keeps entries whose flow does not exceed qL and takes the one with the largest flow,
            // the closest from below; e.g. flows 52, 49.8 and 48 for qL 50 pick 49.8. With no
            // entry at or below qL, FirstOrDefault gives a default pair whose Key 0 makes the
            // result 0.
            double deltaIsVal = Math.Round(
                dictVal.OrderByDescending(r => r.Value - qL).Where(r => r.Value <= qL).FirstOrDefault().Key, 2);
            // The banded heatingPipe rounding applies, so a found 10.3 becomes 9.
            return IsolationRound(deltaIsVal, "heatingPipe");
        }

        public double FHeatingConduitIndoorHeatFluxReverse(double deltaIs, double tV, double tN, double k, double alphaN,
            double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            // Temperature difference times k, the numerator of the flow.
            double r1 = (tV - tN) * k;
            // Outer-surface term on the insulated diameter dN + 2·deltaIs in metres; e.g. dN 100,
            // deltaIs 20, alphaN 10 gives 1/(10·3.14·0.14) ≈ 0.2275.
            double r2 = 1 / (alphaN * 3.14 * ((dN + 2 * deltaIs) / 1000));
            // Insulation-layer term; with the same sizes and lambdaIs 0.04,
            // ln(140/100)/(6.28·0.04) ≈ 0.3365/0.2512 ≈ 1.34.
            double r3 = 1 / (6.28 * lambdaIs) * Math.Log((dN + 2 * deltaIs) / dN);
            // Inner term on the bore dN − 2·deltaSt with the fixed 3140; deltaSt of half dN or
            // more makes this divide by zero or go negative.
            double r4 = 1 / (3140 * ((dN - 2 * deltaSt) / 1000));
            double r5 = 1 / (6.28 * lambdaSt) * Math.Log((dN / (dN - 2 * deltaSt)));

            // The five terms are added in series, so a thicker layer raises r2's denominator but
            // raises r3 more and lowers the flow.
            var returnVal = r1 / (r2 + r3 + r4 + r5);

            // CheckValue receives the flow already rounded to two places.
            return IntermediateFormulas.CheckValue(Math.Round(returnVal, 2));
        }

        /// <summary>
        /// 4.4.2.2 Температура на поверхности тепловой изоляции
        /// </summary>
        /// <param name="tV"></param>
        /// <param name="tP"></param>
        /// <param name="tN"></param>
        /// <param name="dN"></param>
        /// <param name="alphaN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="lambdaSt"></param>
        /// <param name="deltaSt"></param>
        /// <returns></returns>
        public double FHeatingConduitIndoorSurfaceTemperature(double tV, double tP, double tN, double dN, double alphaN
            , double lambdaIs, double lambdaSt, double deltaSt)
        {
            // Scans 0.1 to 322 and maps each thickness to its F2C result for the requested tP.
            var dictVal = new Dictionary<double, double>();
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                // tP is fixed and only the thickness varies, so the lowest value picks the
                // thickness that best fits tP.
                dictVal.Add(i, MainFormulas.F2CSurfaceTemperatureForCylindricalSurface(tV, tP, tN, dN, alphaN,
                    lambdaIs, lambdaSt, deltaSt, i));
            }

            // The key with the lowest F2C value wins, rounded to two places.
            var deltaIsVal =
                Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            // IsolationRoundSpecial goes straight up to the next stock size, unlike the banded
            // heatingPipe rounding the heat-flux method uses.
            return IsolationRoundSpecial(deltaIsVal, "heatingPipe");
        }

        public double FHeatingConduitIndoorSurfaceTemperatureReverse(double deltaIs, double tV, double tN, double dN,
            double alphaN, double lambdaIs, double lambdaSt, double deltaSt)
        {
            // The unknown here is tP: candidates run from the lower of tV and tN to the higher in
            // 0.1 steps, with deltaIs fixed.
            Dictionary<double, double> dictVal = new Dictionary<double, double>();
            var max = Math.Max(tV, tN);
            var min = Math.Min(tV, tN);

            // From tN 20 to tV 70 this gives about 500 candidates; equal tV and tN give a single
            // candidate, returned as it is.
            for (var i = min; i <= max; i += 0.1)
            {
                // Each candidate temperature is passed in tP's place, the thickness in the last
                // position.
                dictVal.Add(i,
                    MainFormulas.F2CSurfaceTemperatureForCylindricalSurface(tV, i, tN, dN, alphaN, lambdaIs, lambdaSt,
                        deltaSt, deltaIs));
            }

            // Returns the candidate temperature, not the F2C value, of the entry with the lowest
            // result.
            return Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
        }

        /// <summary>
        /// 4.4.2.3 Изменение температуры вещества
        /// </summary>
        /// <param name="k"></param>
        /// <param name="l"></param>
        /// <param name="tVPrime"></param>
        /// <param name="tVDoublePrime"></param>
        /// <param name="tN"></param>
        /// <param name="gM"></param>
        /// <param name="cP"></param>
        /// <param name="alphaN"></param>
        /// <param name="dN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="deltaSt"></param>
        /// <param name="lambdaSt"></param>
        /// <returns></returns>
        public double FHeatingPipingIndoorTemperatureChange(double k, double l, double tVPrime, double tVDoublePrime,
            double tN,
            double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            // Scans 0.1 to 322 and keeps one formula value per thickness.
            var dictVal = new Dictionary<double, double>();
            // Chooses the formula once for the whole scan from the ratio of inlet and outlet
            // excess over tN: tVPrime 90, tVDoublePrime 50, tN 20 gives 70/30 ≈ 2.33, so F4C1;
            // tVDoublePrime 70 gives 70/50 = 1.4, so F4C2. tVDoublePrime equal to tN divides by
            // zero, and NaN from 0/0 compares false and selects F4C2.
            var useLogFormula = (tVPrime - tN) / (tVDoublePrime - tN) >= 2;
            for (var i = 0.1; i <= 322; i += 0.1)
            {
                if (useLogFormula)
                {
                    // 1000 is passed in the same position in every F4C1 and F4C2 call of this
                    // class.
                    dictVal.Add(i, MainFormulas.F4C1SubstanceTemperatureChangeForPipeline1(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
                else
                {
                    // Same arguments as F4C1, only the formula differs.
                    dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
            }

            // The thickness with the smallest formula value wins, rounded to two places.
            var deltaIsVal = Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            // Banded heatingPipe rounding, so 14 becomes 13 and 30 becomes 32.
            return IsolationRound(deltaIsVal, "heatingPipe");
        }

        public double FHeatingPipingIndoorTemperatureChangeReverse(double deltaIs, double k, double l, double tVPrime,
            double tN, double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt,
            double lambdaSt)
        {
            // Maps candidate outlet temperatures to F4C2 results for the given deltaIs.
            var dictVal = new Dictionary<double, double>();
            // The sign makes the candidate walk from tVPrime toward tN, so both tN below and tN
            // above tVPrime are covered.
            var step = tN < tVPrime ? -0.1 : 0.1;
            // Equal tVPrime and tN run once with step 0.1, giving the single candidate tVPrime;
            // otherwise the last candidate is within 0.1 of tN.
            for (var i = tVPrime; (step < 0 && i >= tN) || (step > 0 && i <= tN); i += step)
            {
                // The candidate temperature takes tVDoublePrime's place and the thickness is
                // fixed; only F4C2 is used, whatever ratio the forward method would have seen.
                dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, i, tN,
                    gM, cP,
                    alphaN, dN, lambdaIs, deltaSt, lambdaSt, deltaIs, 1000));
            }

            // Returns the candidate temperature with the lowest F4C2 result, rounded to two
            // places.
            return Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
        }

        #endregion

        #region Формулы 4.4.2.4 Расчет на трубопроводы при наружной изоляции в кабеленесущих каналах

        /// <summary>
        /// Экономическая эффективность
        /// </summary>
        /// <param name="bV"></param>
        /// <param name="dN"></param>
        /// <param name="bKl"></param>
        /// <param name="bL"></param>
        /// <param name="bOch"></param>
        /// <param name="bPokr"></param>
        /// <param name="kTr"></param>
        /// <param name="zP"></param>
        /// <param name="bE"></param>
        /// <param name="tV"></param>
        /// <param name="tN"></param>
        /// <param name="k"></param>
        /// <param name="alphaN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="lambdaSt"></param>
        /// <param name="deltaSt"></param>
        /// <param name="z"></param>
        /// <param name="coatingId"></param>
        /// <returns></returns>
        public double FHeatingPlumbingOutdoorEnergyEfficiencyInsulationThickness(double bV, double dN, double bKl,
            double bL, double bOch, double bPokr,
            double kTr, double zP, double bE, double tV, double tN, double k, double alphaN, double lambdaIs,
            double lambdaSt, double deltaSt, double z, double coatingId)
        {
            // No isoType adjustment here, so bV is priced as passed.
            var deltaIsVal = F0CDefault(bV, dN, bKl, bL, bOch, bPokr, kTr, zP, bE, tV, tN, k, alphaN, lambdaIs,
                lambdaSt, deltaSt, z, coatingId).Key;
            // Same two-place rounding as the indoor efficiency method.
            deltaIsVal = Math.Round(deltaIsVal, 2);
            // heatingPipe gives the same rounding as heatingPipeEffect, so only the missing
            // isoType step separates this from the indoor method.
            return IsolationRound(deltaIsVal, "heatingPipe");
        }

        public double FHeatingPlumbingOutdoorEnergyEfficiencyTotalCost(double bV, double dN, double bKl, double bL,
            double bOch, double bPokr,
            double kTr, double zP, double bE, double tV, double tN, double k, double alphaN, double lambdaIs,
            double lambdaSt, double deltaSt, double z, double coatingId)
        {
            // Value from the same F0CDefault search the thickness method uses.
            return Math.Round(F0CDefault(bV, dN, bKl, bL, bOch, bPokr, kTr, zP, bE, tV, tN, k, alphaN, lambdaIs,
                lambdaSt, deltaSt, z, coatingId).Value, 2);
        }

        public double FHeatingPlumbingOutdoorEnergyEfficiencyReverse(double deltaIs, double bV, double dN, double bKl,
            double bL, double bOch,
            double bPokr, double kTr, double zP, double bE, double tV, double tN, double k, double alphaN,
            double lambdaIs, double lambdaSt, double deltaSt, double z, double coatingId)
        {
            // A coatingId of zero counts as not negative and raises each band's factor by one.
            var coatingIdNotNegative = coatingId >= 0;

            var investmentRecoveryTime = IntermediateFormulas.F39InsulationCostPerYear(0.1, 20);
            var investmentsEfficiency = IntermediateFormulas.F40InvestmentsEfficiency(8);

            double installationFactor = 0;
            // Bands here break at 32 and 52, e.g. deltaIs 45 with a negative coatingId gives
            // factor 2 and with coatingId 0 gives 3.
            if (deltaIs <= 32)
            {
                installationFactor = coatingIdNotNegative ? 2 : 1;
            }
            else if (deltaIs > 32 && deltaIs <= 52)
            {
                installationFactor = coatingIdNotNegative ? 3 : 2;
            }
            else if (deltaIs > 52)
            {
                installationFactor = coatingIdNotNegative ? 4 : 3;
            }

            // Computed once for the glue cost and the cleaner volume, as in the indoor reverse.
            var glueVolume = IntermediateFormulas.F31InsulationGlueVolume(deltaIs, dN, 1);
            var constructionCost = IntermediateFormulas.F45ConstructionCost(
                IntermediateFormulas.F46InsulationCost(bV, IntermediateFormulas.F41PipeInsulationMaterialVolume(
                    dN, deltaIs)),
                IntermediateFormulas.F47GlueCost(bKl, glueVolume),
                IntermediateFormulas.F48TapeCost(bL, IntermediateFormulas.F33InsulationTapeLength(dN, deltaIs, 1)),
                IntermediateFormulas.F49CleanerCost(bOch, IntermediateFormulas.F35CleanerVolume(glueVolume, -1, -1)),
                IntermediateFormulas.F50CoatingCost(bPokr,
                    IntermediateFormulas.F36CoatingAreaForPipeInsulation(dN, deltaIs, 1)));
            var totalCost = IntermediateFormulas.F44TotalCost(constructionCost,
                IntermediateFormulas.F51TransportationCost(kTr / 100, constructionCost),
                IntermediateFormulas.F52InstallationCost(installationFactor, 3.77, 1.56 * zP));
            // Efficiency for the one given thickness with the factor chosen above, rounded to two
            // places below.
            var returnVal = MainFormulas.F0CEfficiencyForCylindricalSurface(investmentRecoveryTime, investmentsEfficiency, totalCost, bE, z,
                tV, tN, k, dN, deltaIs, alphaN, lambdaIs, 1000, lambdaSt, deltaSt);

            return Math.Round(returnVal, 2);
        }

        #endregion

        #region Формулы 4.4.2.5 Расчет на теплоэффективность трубопровода с наружной изоляцией по трассе подземной прокладки

        /// <summary>
        /// Экономическая эффективность, производимая трубной изоляцией (по трассе подземной прокладки)
        /// </summary>
        /// <param name="bV"></param>
        /// <param name="dN"></param>
        /// <param name="bKl"></param>
        /// <param name="bL"></param>
        /// <param name="bOch"></param>
        /// <param name="bPokr"></param>
        /// <param name="kTr"></param>
        /// <param name="zP"></param>
        /// <param name="bE"></param>
        /// <param name="tV"></param>
        /// <param name="tN"></param>
        /// <param name="k"></param>
        /// <param name="alphaN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="lambdaSt"></param>
        /// <param name="deltaSt"></param>
        /// <param name="z"></param>
        /// <param name="coatingId"></param>
        /// <param name="isoType"></param>
        /// <returns></returns>
        public double FHeatingPipelineOutdoorsEnergyEfficiency(double bV, double dN, double bKl, double bL, double bOch,
            double bPokr,
            double kTr, double zP, double bE, double tV, double tN, double k, double alphaN, double lambdaIs,
            double lambdaSt,
            double deltaSt, double z, double coatingId, int isoType)
        {
            #region Доработки по п.4.1.1. Расчета экономической эффективности

            // Same fourfold bV for isoType 9 as the indoor search.
            if (isoType == 9)
            {
                bV *= 4;
            }

            #endregion

            // Key of the F0CDefault winner, the thickness with the smallest efficiency value.
            var deltaIsVal = F0CDefault(bV, dN, bKl, bL, bOch, bPokr, kTr, zP, bE, tV, tN, k, alphaN, lambdaIs,
                lambdaSt, deltaSt, z, coatingId).Key;
            deltaIsVal = Math.Round(deltaIsVal, 2);
            // Snapped with the heatingPipe bands.
            return IsolationRound(deltaIsVal, "heatingPipe");
        }

        public double FHeatingPipelineOutdoorsEnergyEfficiencyTotalCost(double bV, double dN, double bKl, double bL,
            double bOch,
            double bPokr, double kTr, double zP, double bE, double tV, double tN, double k, double alphaN,
            double lambdaIs, double lambdaSt, double deltaSt, double z, double coatingId, int isoType)
        {
            #region Доработки по п.4.1.1. Расчета экономической эффективности

            if (isoType == 9)
            {
                bV *= 4;
            }

            #endregion

            // Value from the same search, so it belongs to the thickness the method above reports.
            return Math.Round(F0CDefault(bV, dN, bKl, bL, bOch, bPokr, kTr, zP, bE, tV, tN, k, alphaN, lambdaIs,
                lambdaSt, deltaSt, z, coatingId).Value, 2);
        }

        public double FHeatingPipelineOutdoorsEnergyEfficiencyReverse(double deltaIs, double bV, double dN, double bKl,
            double bL, double bOch, double bPokr, double kTr, double zP, double bE, double tV, double tN,
            double k, double alphaN, double lambdaIs, double lambdaSt, double deltaSt,
            double z, double coatingId, int isoType)
        {
            #region Доработки по п.4.1.1. Расчета экономической эффективности

            // Same isoType 9 price increase, so the reverse prices material like the search.
            if (isoType == 9)
            {
                bV *= 4;
            }

            #endregion

            var coatingIdNotNegative = coatingId >= 0;

            var investmentRecoveryTime = IntermediateFormulas.F39InsulationCostPerYear(0.1, 20);
            var investmentsEfficiency = IntermediateFormulas.F40InvestmentsEfficiency(8);

            double installationFactor = 0;
            // Uses the 32 and 52 breaks of the cable-channel reverse, not the 40 and 60 of the
            // indoor one.
            if (deltaIs <= 32)
            {
                installationFactor = coatingIdNotNegative ? 2 : 1;
            }
            else if (deltaIs > 32 && deltaIs <= 52)
            {
                installationFactor = coatingIdNotNegative ? 3 : 2;
            }
            else if (deltaIs > 52)
            {
                installationFactor = coatingIdNotNegative ? 4 : 3;
            }

            var glueVolume = IntermediateFormulas.F31InsulationGlueVolume(deltaIs, dN, 1);
            var constructionCost = IntermediateFormulas.F45ConstructionCost(
                IntermediateFormulas.F46InsulationCost(bV, IntermediateFormulas.F41PipeInsulationMaterialVolume(
                    dN, deltaIs)),
                IntermediateFormulas.F47GlueCost(bKl, glueVolume),
                IntermediateFormulas.F48TapeCost(bL, IntermediateFormulas.F33InsulationTapeLength(dN, deltaIs, 1)),
                IntermediateFormulas.F49CleanerCost(bOch, IntermediateFormulas.F35CleanerVolume(glueVolume, -1, -1)),
                IntermediateFormulas.F50CoatingCost(bPokr,
                    IntermediateFormulas.F36CoatingAreaForPipeInsulation(dN, deltaIs, 1)));
            var totalCost = IntermediateFormulas.F44TotalCost(constructionCost,
                IntermediateFormulas.F51TransportationCost(kTr / 100, constructionCost),
                IntermediateFormulas.F52InstallationCost(installationFactor, 3.77, 1.56 * zP));
            // Efficiency value for the given deltaIs only.
            var returnVal = MainFormulas.F0CEfficiencyForCylindricalSurface(investmentRecoveryTime, investmentsEfficiency, totalCost, bE, z,
                tV, tN, k, dN, deltaIs, alphaN, lambdaIs, 1000, lambdaSt, deltaSt);

            return Math.Round(returnVal, 2);
        }

        #endregion

        #region Формулы 4.4.2.6 Расчет на теплоэффективность трубопроводов от начала его залегания по глубине

        public double FHeatingPlumbingOutdoorsFrostProtection(double z, double k, double tV, double tZ, double rhoV,
            double cP, double tN, double kZ, double rV, double alphaN, double dN, double lambdaIs, double deltaSt,
            double lambdaSt, double omega, double cN)
        {
            // Done before uf and sf, which both use kZ only through sf.
            kZ /= 100;
            // v depends only on dN and deltaSt, so it is computed once for the whole scan.
            var v = IntermediateFormulas.F22SubstanceVolumeForPipeline(dN, deltaSt);

            // The numerator of the needed resistance, independent of thickness.
            var r2 = 3.6 * z * k;

            // uf uses the drop tV − tZ over the summed excesses tV + tZ − 2·tN; e.g. tV 10, tZ 0,
            // tN -20 gives 2·10·v·rhoV·cP/50 = 0.4·v·rhoV·cP.
            var uf = 2 * (tV - tZ) * v * rhoV * cP / (tV + tZ - 2 * tN);
            // sf divides by tZ − tN, 20 in the same example; tZ equal to tN divides by zero.
            var sf = kZ * v * rhoV * rV / (tZ - tN);
            // r1 is the resistance a thickness must reach; it is rounded to two places only in the
            // comparison below.
            var r1 = r2 / (uf + sf);

            // The inner and wall terms do not depend on thickness and are added unchanged at every
            // step.
            var r4 = 1 / (3140 * ((dN - 2 * deltaSt) / 1000));
            var r5 = 1 / (6.28 * lambdaSt) * Math.Log(dN / (dN - 2 * deltaSt));

            double deltaIs;
            // Scans from 1 mm in 0.1 mm steps until the total resistance, rounded to two places,
            // reaches the needed one.
            for (deltaIs = 1;
                deltaIs <= 322;
                deltaIs += 0.1)
            {
                // Outer-surface term on the insulated diameter for this step.
                var r3 = 1 / (alphaN * 3.14 * ((dN + 2 * deltaIs) / 1000));
                // Insulation-layer term for this step; together with r3 it grows with thickness,
                // so the first match is the thinnest one.
                var r6 = 1 / (6.28 * lambdaIs) * Math.Log((dN + 2 * deltaIs) / dN);
                var r7 = r3 + r6 + r4 + r5;
                // The first thickness whose rounded resistance reaches the needed one ends the
                // scan; without one the loop ends with deltaIs just above 322, and IsolationRound
                // rounds that to a whole millimetre.
                if (Math.Round(r1, 2) <= Math.Round(r7, 2))
                {
                    break;
                }
            }

            // deltaIs carries the drift of 0.1 steps, e.g. about 17.4 falls in (16, 23] and
            // becomes 20.
            return IsolationRound(deltaIs, "heatingPipe");
        }


        public double FHeatingPlumbingOutdoorsFrostProtectionReverse(double deltaIs, double k, double tV, double tZ,
            double rhoV, double cP, double tN, double kZ, double rV, double alphaN, double dN, double lambdaIs,
            double deltaSt, double lambdaSt, double omega, double cN)
        {
            // Same percentage-to-fraction conversion as the forward method, so both use kZ alike.
            kZ /= 100;
            var v = IntermediateFormulas.F22SubstanceVolumeForPipeline(dN, deltaSt);

            var uf = 2 * (tV - tZ) * v * rhoV * cP / (tV + tZ - 2 * tN);
            var sf = kZ * v * rhoV * rV / (tZ - tN);
            // Here r1 is uf + sf alone, without the 3.6·z·k numerator of the forward method.
            var r1 = uf + sf;

            var r4 = 1 / (3140 * ((dN - 2 * deltaSt) / 1000));
            var r5 = 1 / (6.28 * lambdaSt) * Math.Log(dN / (dN - 2 * deltaSt));
            var r3 = 1 / (alphaN * 3.14 * ((dN + 2 * deltaIs) / 1000));
            var r6 = 1 / (6.28 * lambdaIs) * Math.Log((dN + 2 * deltaIs) / dN);
            // Total resistance of the given thickness: outer, insulation, inner and wall terms.
            var r2 = r3 + r6 + r4 + r5;

            // Solving R = 3.6·z·k/(uf + sf) for z gives (uf + sf)·R/(3.6·k), returned to three
            // places.
            return Math.Round((r1 * r2) / (3.6 * k), 3);
        }

        #endregion

        #region Проежуточный расчет внутри помещений (в кабельном канале)

        public double FHeatingConduitOutdoorTemperatureChange(double k, double l, double tVPrime, double tVDoublePrime,
            double tN,
            double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Same formula choice as the indoor method; a ratio of exactly 2 already takes F4C1.
            var useLogFormula = (tVPrime - tN) / (tVDoublePrime - tN) >= 2;
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                if (useLogFormula)
                {
                    dictVal.Add(i, MainFormulas.F4C1SubstanceTemperatureChangeForPipeline1(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
                else
                {
                    dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
            }

            // Smallest formula value wins; rounding to two places happens before the banded snap.
            var returnVal = Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            return IsolationRound(returnVal, "heatingPipe");
        }

        public double FHeatingConduitOutdoorTemperatureChangeReverse(double deltaIs, double k, double l,
            double tVPrime,
            double tN, double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Candidates run from tVPrime toward tN, one at 0.1 steps, including the starting
            // temperature.
            var step = tN < tVPrime ? -0.1 : 0.1;
            for (var i = tVPrime; (step < 0 && i >= tN) || (step > 0 && i <= tN); i += step)
            {
                dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, i, tN,
                    gM, cP,
                    alphaN, dN, lambdaIs, deltaSt, lambdaSt, deltaIs, 1000));
            }

            // The candidate temperature, not the F4C2 value, is returned.
            return Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
        }

        public double FHeatingConduitOutdoorHeatFlux(double tV, double tN, double k, double alphaN
            , double dN, double lambdaIs, double deltaSt, double lambdaSt, double qL)
        {
            var dictVal = new Dictionary<double, double>();
            // This scan starts at 0.1, so thickness 0 is never a candidate.
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, i,
                    lambdaIs, 1000, deltaSt, lambdaSt));
            }

            // Closest flow at or below qL; Key 0 from FirstOrDefault when every flow is above qL.
            var returnVal = Math.Round(
                dictVal.OrderByDescending(r => r.Value - qL).Where(r => r.Value <= qL).FirstOrDefault().Key, 2);
            return IsolationRound(returnVal, "heatingPipe");
        }

        public double FHeatingConduitOutdoorHeatFluxReverse(double deltaIs, double tV, double tN, double k, double alphaN,
            double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            // Reverse is a single F1C evaluation at the given thickness, with no scan.
            var qL = MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, deltaIs, lambdaIs,
                1000, deltaSt,
                lambdaSt);
            // Rounded to two places before CheckValue.
            return IntermediateFormulas.CheckValue(Math.Round(qL, 2));
        }

        #endregion

        #region Промежуточный расчет внутри помещения на изоляцию вытяжной вентиляции (внутреннее заделение)

        /// <summary>
        /// Формула 4.4.3.7	Экономическая эффективность, производимая тепловой изоляцией внутри прямоугольного канала
        /// </summary>
        /// <param name="bV">стоимость изоляции</param>
        /// <param name="h">высота канала</param>
        /// <param name="dN">диаметр канала</param>
        /// <param name="bKl">стоимость клея</param>
        /// <param name="bL">стоимость ленты</param>
        /// <param name="bOch">стоимость очистителя</param>
        /// <param name="bPokr">стоимость покрытия</param>
        /// <param name="kTr">коэффициент транспортировки</param>
        /// <param name="zP">заработная плата</param>
        /// <param name="bE">Цена за 1 кВт энергии</param>
        /// <param name="tV">температура в трубе</param>
        /// <param name="tN">температура наружного воздуха</param>
        /// <param name="k">число часов в год</param>
        /// <param name="alphaN">коэффициент теплоотдачи от поверхности изоляции на наружный воздух</param>
        /// <param name="lambdaIs">коэффициент теплопроводности изоляционного материала</param>
        /// <param name="z">количество дней данного режима в году</param>
        /// <param name="coatingId">раздел покрытия</param>
        /// <param name="isoType">тип изоляции</param>
        /// <returns></returns>
        public double FHeatingCapacityIndoorsEnergyEfficiency(double bV, double h, double dN, double bKl, double bL,
            double bOch, double bPokr,
            double kTr, double zP, double bE, double tV, double tN, double k, double alphaN, double lambdaIs,
            double z, double coatingId, int isoType)
        {
            #region Доработки по п.4.1.1. Расчета экономической эффективности

            if (isoType == 9)
            {
                bV *= 4;
            }

            #endregion

            // FIndoorsDeltais only tries the capacity stock sizes, so its Key is already a
            // capacity size, or 0 when all values were NaN.
            var deltaIsVal = FIndoorsDeltais(bV, h, dN, bKl, bL, bOch, bPokr, kTr, zP, bE, tV, tN, k, alphaN, lambdaIs,
                z, coatingId).Key;
            deltaIsVal = Math.Round(deltaIsVal, 2);
            // A stock size from 3 to 60 maps to itself in the capacity list, so this rounding
            // leaves the Key unchanged.
            return IsolationRound(deltaIsVal, "capacity");
        }

        public double FHeatingCapacityIndoorsEnergyEfficiencyTotalCost(double bV, double h, double dN, double bKl,
            double bL,
            double bOch, double bPokr,
            double kTr, double zP, double bE, double tV, double tN, double k, double alphaN, double lambdaIs,
            double z, double coatingId, int isoType)
        {
            #region Доработки по п.4.1.1. Расчета экономической эффективности

            if (isoType == 9)
            {
                bV *= 4;
            }

            #endregion

            // The cost comes from F0CDefaultCapacity, a separate search from the FIndoorsDeltais
            // one that picks the thickness; glue and tape are priced there without the F47 and F48
            // calls.
            return Math.Round(F0CDefaultCapacity(bV, dN, h, bKl, bL, bOch, bPokr, kTr, zP, bE, tV, tN, k, alphaN,
                lambdaIs, z, coatingId).Value, 2);
        }

        public double FHeatingCapacityIndoorsEnergyEfficiencyReverse(double deltaIs, double bV, double h, double dN,
            double bKl, double bL,
            double bOch, double bPokr, double kTr, double zP, double bE, double tV, double tN, double k,
            double alphaN, double lambdaIs, double z, double coatingId, int isoType)
        {
            #region Доработки по п.4.1.1. Расчета экономической эффективности

            // Same fourfold bV for isoType 9.
            if (isoType == 9)
            {
                bV *= 4;
            }

            #endregion

            var coatingIdNotNegative = coatingId >= 0;
            double returnVal;

            var investmentRecoveryTime = IntermediateFormulas.F39InsulationCostPerYear(0.1, 20);
            var investmentsEfficiency = IntermediateFormulas.F40InvestmentsEfficiency(8);

            double installationFactor = 0;
            // Capacity bands break at 25 and 50, e.g. 30 mm with coatingId 0 gives factor 3.
            if (deltaIs <= 25)
            {
                installationFactor = coatingIdNotNegative ? 2 : 1;
            }
            else if (deltaIs > 25 && deltaIs <= 50)
            {
                installationFactor = coatingIdNotNegative ? 3 : 2;
            }
            else if (deltaIs > 50)
            {
                installationFactor = coatingIdNotNegative ? 4 : 3;
            }

            var glueVolume = IntermediateFormulas.F31InsulationGlueVolume(deltaIs, dN, 1);
            var constructionCost = IntermediateFormulas.F45ConstructionCost(
                IntermediateFormulas.F46InsulationCost(bV, IntermediateFormulas.F41PipeInsulationMaterialVolume(
                    dN, deltaIs)),
                IntermediateFormulas.F47GlueCost(bKl, glueVolume),
                IntermediateFormulas.F48TapeCost(bL, IntermediateFormulas.F33InsulationTapeLength(dN, deltaIs, 1)),
                IntermediateFormulas.F49CleanerCost(bOch, IntermediateFormulas.F35CleanerVolume(glueVolume, -1, -1)),
                IntermediateFormulas.F50CoatingCost(bPokr,
                    IntermediateFormulas.F36CoatingAreaForPipeInsulation(dN, deltaIs, 1)));
            var totalCost = IntermediateFormulas.F44TotalCost(constructionCost,
                IntermediateFormulas.F51TransportationCost(kTr / 100, constructionCost),
                IntermediateFormulas.F52InstallationCost(installationFactor, 3.77, 1.56 * zP));

            // F0CDefaultCapacity2 prices this single deltaIs on the cylinder surface area and
            // returns the pair (deltaIs, efficiency); only its Value is used.
            returnVal = F0CDefaultCapacity2(deltaIs, bV, dN, h, bKl, bL, bOch, bPokr, kTr, zP, bE, tV, tN, k, alphaN,
                lambdaIs, z, coatingId).Value;

            // Two-place rounding of the efficiency for the given thickness.
            return Math.Round(returnVal, 2);
        }

        public double FHeatingCapacityOutdoorsEnergyEfficiencyReverse(double deltaIs, double bV, double h, double dN,
            double bKl, double bL,
            double bOch, double bPokr, double kTr, double zP, double bE, double tV, double tN, double k,
            double alphaN, double lambdaIs, double z, double coatingId, int isoType)
        {
            #region Доработки по п.4.1.1. Расчета экономической эффективности

            if (isoType == 9)
            {
                bV *= 4;
            }

            #endregion

            var coatingIdNotNegative = coatingId >= 0;
            double returnVal;

            var investmentRecoveryTime = IntermediateFormulas.F39InsulationCostPerYear(0.1, 20);
            var investmentsEfficiency = IntermediateFormulas.F40InvestmentsEfficiency(8);

            double installationFactor = 0;
            // Same 25 and 50 breaks as the indoor capacity reverse.
            if (deltaIs <= 25)
            {
                installationFactor = coatingIdNotNegative ? 2 : 1;
            }
            else if (deltaIs > 25 && deltaIs <= 50)
            {
                installationFactor = coatingIdNotNegative ? 3 : 2;
            }
            else if (deltaIs > 50)
            {
                installationFactor = coatingIdNotNegative ? 4 : 3;
            }

            var glueVolume = IntermediateFormulas.F31InsulationGlueVolume(deltaIs, dN, 1);
            var constructionCost = IntermediateFormulas.F45ConstructionCost(
                IntermediateFormulas.F46InsulationCost(bV, IntermediateFormulas.F41PipeInsulationMaterialVolume(
                    dN, deltaIs)),
                IntermediateFormulas.F47GlueCost(bKl, glueVolume),
                IntermediateFormulas.F48TapeCost(bL, IntermediateFormulas.F33InsulationTapeLength(dN, deltaIs, 1)),
                IntermediateFormulas.F49CleanerCost(bOch, IntermediateFormulas.F35CleanerVolume(glueVolume, -1, -1)),
                IntermediateFormulas.F50CoatingCost(bPokr,
                    IntermediateFormulas.F36CoatingAreaForPipeInsulation(dN, deltaIs, 1)));
            var totalCost = IntermediateFormulas.F44TotalCost(constructionCost,
                IntermediateFormulas.F51TransportationCost(kTr / 100, constructionCost),
                IntermediateFormulas.F52InstallationCost(installationFactor, 3.77, 1.56 * zP));

            // Same single-thickness pricing as the indoor capacity reverse, so both return equal
            // values for equal arguments.
            returnVal = F0CDefaultCapacity2(deltaIs, bV, dN, h, bKl, bL, bOch, bPokr, kTr, zP, bE, tV, tN, k, alphaN,
                lambdaIs, z, coatingId).Value;

            return Math.Round(returnVal, 2);
        }

        /// <summary>
        /// Формула 4.4.3.3	Тепловой поток по наружной поверхности тепловой изоляции внутри помещения
        /// </summary>
        /// <param name="lambdaIs"></param>
        /// <param name="tV"></param>
        /// <param name="tN"></param>
        /// <param name="K"></param>
        /// <param name="qL"></param>
        /// <param name="alphaN"></param>
        /// <returns></returns>
        public double FHeatingCapacityIndoorsHeatFlow(double lambdaIs, double tV, double tN, double K, double qL,
            double alphaN)
        {
            // Closed form on a flat layer: e.g. lambdaIs 0.04, tV 60, tN 20, K 1, qL 40, alphaN 10
            // gives 1000·0.04·(40/40 − 0.1) = 36 mm.
            var deltaIs = 1000 * lambdaIs * (((tV - tN) * K) / qL - 1 / alphaN);
            // 36 then snaps up to 40 in the capacity list; a negative result is returned
            // unchanged.
            return IsolationRound(deltaIs, "capacity");
        }

        public double FHeatingCapacityIndoorsHeatFlowReverse(double tV, double tN, double K, double deltaIs,
            double lambdaIs, double alphaN)
        {
            // Inverts the form above: 36 mm gives 40/(36/40 + 0.1) = 40, rounded to one place.
            return Math.Round((tV - tN) * K / (deltaIs / (1000 * lambdaIs) + 1 / alphaN), 1);
        }

        /// <summary>
        /// Формула 4.4.3.4	Температура на наружной поверхности тепловой изоляции внутри помещения
        /// </summary>
        /// <param name="tV"></param>
        /// <param name="tP"></param>
        /// <param name="tN"></param>
        /// <param name="alphaN"></param>
        /// <param name="lambdaIs"></param>
        /// <returns></returns>
        public double FHeatingCapacityIndoorSurfaceTemperature(double tV, double tP, double tN,
            double alphaN,
            double lambdaIs)
        {
            // Closed form: e.g. lambdaIs 0.04, alphaN 10, tV 60, tP 30, tN 20 gives
            // 1000·0.004·(30/10) = 12 mm; tP equal to tN divides by zero.
            var deltaIs = 1000 * (lambdaIs / alphaN) * ((tV - tP) / (tP - tN));
            // 12 snaps up to 13 in the capacity list.
            return IsolationRound(deltaIs, "capacity");
        }

        public double FHeatingCapacityIndoorSurfaceTemperatureReverse(double deltaIs, double tV, double tN,
            double alphaN,
            double lambdaIs)
        {
            // a is the thickness over 1000·lambdaIs/alphaN, e.g. 12/4 = 3 for the values above.
            var a = deltaIs / (1000 * (lambdaIs / alphaN));
            // Weighted mean of tV and tN: (60 + 3·20)/4 = 30, recovering the tP of the forward
            // example.
            return Math.Round((tV + a * tN) / (1 + a), 1);
        }

        /// <summary>
        /// Формула 4.4.3.5	Изменение температуры вещества в трубопроводе внутри помещения
        /// </summary>
        /// <param name="lambdaIs"></param>
        /// <param name="tVPrime"></param>
        /// <param name="tVDoublePrime"></param>
        /// <param name="tN"></param>
        /// <param name="rhoV"></param>
        /// <param name="cP"></param>
        /// <param name="alphaN"></param>
        /// <param name="z"></param>
        /// <param name="k"></param>
        /// <param name="h"></param>
        /// <param name="dN"></param>
        /// <param name="cN"></param>
        /// <returns></returns>
        public double FHeatingContainerIndoorTemperatureChange(double lambdaIs, double tVPrime, double tVDoublePrime,
            double tN, double rhoV
            , double cP, double alphaN, double z, double k, double h, double dN, double cN)
        {
            double deltaIs;

            // Area in m² from mm: side plus half of the π·d² term, e.g. dN 1000, h 2000 gives 6.28
            // + 1.57 = 7.85.
            var surfaceArea = (3.14 * (dN / 1000) * (h / 1000)) + 3.14 * Math.Pow(dN / 1000, 2) / 2;
            // Volume of the contents from h and dN, used in r6 below.
            var substanceVolume = IntermediateFormulas.F20SubstanceVolume(h, dN);
            // tsp is the mean of inlet and outlet temperatures minus tN.
            var tsp = ((tVPrime + tVDoublePrime) / 2) - tN;
            // r2 grows with area, time z, k and the mean excess.
            var r2 = 3.6 * tsp * z * surfaceArea * k;

            // substanceVolume·rhoV·cP times the drop tVPrime − tVDoublePrime; equal inlet and
            // outlet make this zero and r7 infinite.
            var r6 = substanceVolume * rhoV * cP * (tVPrime - tVDoublePrime);

            // r7 is the total resistance the drop allows.
            var r7 = r2 / r6;

            var r8 = 1 / alphaN - 0;

            // What remains after the outer 1/alphaN is the insulation layer's share.
            var r1 = r7 - r8;
            // Math.Abs turns a negative remainder, where 1/alphaN alone exceeds r7, into a
            // positive thickness; 1000·lambdaIs converts the resistance to millimetres.
            deltaIs = 1000 * lambdaIs * Math.Abs(r1);

            // Snapped to the capacity list; above 60 it is rounded to a whole number.
            return IsolationRound(deltaIs, "capacity");
        }

        public double FHeatingContainerIndoorTemperatureChangeReverse(double deltaIs, double lambdaIs, double tVPrime,
            double tN, double rhoV
            , double cP, double alphaN, double z, double k, double h, double dN, double cN)
        {
            // Same area and volume as the forward method, so forward and reverse describe the same
            // cylinder.
            var surfaceArea = (3.14 * (dN / 1000) * (h / 1000)) + 3.14 * Math.Pow(dN / 1000, 2) / 2;
            var substanceVolume = IntermediateFormulas.F20SubstanceVolume(h, dN);

            // x is the insulation and outer resistance over c =
            // 3.6·z·surfaceArea·k/(substanceVolume·rhoV·cP).
            var x = (deltaIs / (1000 * lambdaIs) + 1 / alphaN) / ((3.6 * z * surfaceArea * k) / (substanceVolume * rhoV * cP));
            // Solving the mean-excess relation for the outlet gives (t'(2x − 1) + 2·tN)/(1 + 2x);
            // e.g. x 1, tVPrime 60, tN 20 gives 100/3 ≈ 33.33.
            var r2 = (tVPrime * (2 * x - 1) + 2 * tN) / (1 + 2 * x);

            // A small x can land below tN, e.g. x 0.2 gives (−36 + 40)/1.4 ≈ 2.86, which is raised
            // to tN.
            if (r2 < tN)
            {
                r2 = tN;
            }

            return Math.Round(r2, 2);
        }

        #endregion

        #region Формулы 4.4.3.6 Расчет в пределах помещения на теплоэффективность тепловой изоляции трубодонопровода

        public double FHeatingCapacityOutdoorsEnergyEfficiency(double bV, double h, double dN, double bKl, double bL,
            double bOch, double bPokr,
            double kTr, double zP, double bE, double tV, double tN, double k, double alphaN, double lambdaIs,
            double z,
            double coatingId, int isoType)
        {
            #region Доработки по п.4.1.1. Расчета экономической эффективности

            if (isoType == 9)
            {
                bV *= 4;
            }

            #endregion

            // Same stock-size search as the indoor capacity method.
            var deltaIsVal = FIndoorsDeltais(bV, h, dN, bKl, bL, bOch, bPokr, kTr, zP, bE, tV, tN, k, alphaN, lambdaIs,
                z,
                coatingId).Key;
            deltaIsVal = Math.Round(deltaIsVal, 2);


            // The Key is already a capacity size, so this returns it unchanged or 0.
            return IsolationRound(deltaIsVal, "capacity");
        }

        public double FHeatingCapacityOutdoorsEnergyEfficiencyTotalCost(double bV, double h, double dN, double bKl,
            double bL, double bOch,
            double bPokr,
            double kTr, double zP, double bE, double tV, double tN, double k, double alphaN, double lambdaIs,
            double z,
            double coatingId, int isoType)
        {
            #region Доработки по п.4.1.1. Расчета экономической эффективности

            if (isoType == 9)
            {
                bV *= 4;
            }

            #endregion

            // Value from F0CDefaultCapacity, the search separate from the one that picks the
            // thickness.
            return Math.Round(F0CDefaultCapacity(bV, dN, h, bKl, bL, bOch, bPokr, kTr, zP, bE, tV, tN, k, alphaN,
                lambdaIs, z, coatingId).Value, 2);
        }

        public double FHeatingCapacityOutdoorsHeatFlow(double tV, double tN, double k, double alphaN, double dN,
            double lambdaIs, double qL)
        {
            double deltaIs = 0;

            // Scans 0.1 to 322 and stops at the first thickness whose flow comes within 0.5 of qL.
            for (double deltaIsTest = 0.1; deltaIsTest <= 322; deltaIsTest += 0.1)
            {
                // Flow from the outer-surface and insulation terms only, with no inner or wall
                // terms.
                var r1 = (tV - tN) * k /
                         (1 / (alphaN * 3.14 *
                               ((dN + 2 * deltaIsTest) / 1000)) + 1 / (6.28 * lambdaIs) *
                             Math.Log(((dN + 2 * deltaIsTest) / dN)));

                // A flow of 40.3 for qL 40 is within 0.5 and ends the scan; with steps of 0.1 a
                // flow that changes faster than 0.5 per step can be skipped past.
                if (Math.Abs(qL - r1) < 0.5)
                {
                    deltaIs = deltaIsTest;
                    break;
                }
            }

            // 0 when no thickness comes within 0.5; IsolationRound returns that 0.
            return IsolationRound(deltaIs, "capacity");
        }

        public double FHeatingCapacityOutdoorsHeatFlowReverse(double deltaIs, double tV, double tN, double k,
            double alphaN, double dN,
            double lambdaIs)
        {
            // Same two-term flow as the forward scan, for the given thickness.
            var qL = (tV - tN) * k / (1 / (alphaN * 3.14 *
                                           ((dN + 2 * deltaIs) / 1000)) + 1 / (6.28 * lambdaIs) *
                                           Math.Log(((dN + 2 * deltaIs) / dN)));

            // Rounded to two places before CheckValue.
            return IntermediateFormulas.CheckValue(Math.Round(qL, 2));
        }

        /// <summary>
        /// Формула 4.4.3.7	Изменение температуры вещества в трубопроводе
        /// </summary>
        /// <param name="lambdaIs"></param>
        /// <param name="tVPrime"></param>
        /// <param name="tVDoublePrime"></param>
        /// <param name="tN"></param>
        /// <param name="rhoV"></param>
        /// <param name="cP"></param>
        /// <param name="alphaN"></param>
        /// <param name="z"></param>
        /// <param name="k"></param>
        /// <param name="h"></param>
        /// <param name="dN"></param>
        /// <param name="cN"></param>
        /// <param name="omega"></param>
        /// <returns></returns>
        public double FHeatingCapacityAtOpenAirTemperatureChange(double lambdaIs, double tVPrime, double tVDoublePrime,
            double tN, double rhoV
            , double cP, double alphaN, double z, double k, double h, double dN, double cN, double omega)
        {
            double deltaIs;

            // Same cylinder area as the indoor container method, in m².
            var surfaceArea = (3.14 * (dN / 1000) * (h / 1000)) + 3.14 * Math.Pow(dN / 1000, 2) / 2;
            var substanceVolume = IntermediateFormulas.F20SubstanceVolume(h, dN);
            var tsp = ((tVPrime + tVDoublePrime) / 2) - tN;
            // Same r2 as the indoor method; the extra omega argument does not enter this
            // calculation.
            var r2 = 3.6 * tsp * z * surfaceArea * k;

            double r6 = substanceVolume * rhoV * cP * (tVPrime - tVDoublePrime);
            var r7 = r2 / r6;

            var r8 = 1 / alphaN - 0;

            var r1 = r7 - r8;
            // The absolute remainder times 1000·lambdaIs, as in the indoor method.
            deltaIs = 1000 * lambdaIs * Math.Abs(r1);

            // Capacity rounding of the layer thickness.
            return IsolationRound(deltaIs, "capacity");
        }

        public double FHeatingCapacityAtOpenAirTemperatureChangeReverse(double deltaIs, double lambdaIs,
            double tVPrime, double tN, double rhoV
            , double cP, double alphaN, double z, double k, double h, double dN, double cN)
        {
            double r13;
            double surfaceArea = 3.14 * (dN / 1000) * (h / 1000) + 3.14 * Math.Pow(dN / 1000, 2) / 2;
            double substanceVolume = IntermediateFormulas.F20SubstanceVolume(h, dN);
            // r13 is x of the outlet formula: the layer and outer resistance over
            // 3.6·z·area·k/(volume·rhoV·cP).
            r13 = (deltaIs / (1000 * lambdaIs) + 1 / alphaN) / ((3.6 * z * surfaceArea * k) / (substanceVolume * rhoV * cP));
            // Same outlet solution as the indoor reverse, e.g. x 0.5 gives exactly tN.
            var outletTemperature = (tVPrime * (2 * r13 - 1) + 2 * tN) / (1 + 2 * r13);

            // Values below tN are raised to tN.
            if (outletTemperature < tN)
            {
                outletTemperature = tN;
            }

            return Math.Round(outletTemperature, 2);
        }

        #endregion

        #region Относится к вычислениям экономической эффективности и теплоэффективности 4.1.1-4.4.3.6

        /// <summary>
        /// Prices each capacity stock thickness on the cylinder surface and returns the pair with
        /// the smallest efficiency value; it replaces the pipe quantities with area-based ones and
        /// installation with factor·7.1·1.56·zP/1760.
        /// </summary>
        private KeyValuePair<double, double> FIndoorsDeltais(double bV, double h, double dN, double bKl, double bL,
            double bOch, double bPokr,
            double kTr, double zP, double bE, double tV, double tN, double k, double alphaN, double lambdaIs, double z,
            double coatingId)
        {
            var coatingIdNotNegative = coatingId >= 0;

            var dictVal = new Dictionary<double, double>();

            // Constant-argument factors, the same in every search.
            var investmentRecoveryTime = IntermediateFormulas.F39InsulationCostPerYear(0.1, 20);
            var investmentsEfficiency = IntermediateFormulas.F40InvestmentsEfficiency(8);

            // Matches the capacity list in IsolationRound, so the winner needs no further
            // snapping.
            var stockThicknesses = new List<int> { 3, 5, 10, 13, 15, 19, 20, 25, 30, 33, 35, 40, 45, 50, 53, 60 };

            // Area in m² via 10⁻⁶, equal to the (dN/1000)·(h/1000) form elsewhere; dN 1000 and h
            // 2000 give 7.85.
            var surfaceArea = 3.14 * dN * h * Math.Pow(10, -6) + 3.14 * Math.Pow(dN, 2) / 2 * Math.Pow(10, -6);
            // 1.56·zP, the same product the pipe searches pass to F52.
            var zpPlusH = 1.56 * zP;

            foreach (var deltaIsTest in stockThicknesses)
            {
                double installationFactor = 0;
                // Bands at 25 and 50 apply to every dN and tV here, unlike F0CDefault.
                if (deltaIsTest <= 25)
                {
                    installationFactor = coatingIdNotNegative ? 2 : 1;
                }
                else if (deltaIsTest > 25 && deltaIsTest <= 50)
                {
                    installationFactor = coatingIdNotNegative ? 3 : 2;
                }
                else if (deltaIsTest > 50)
                {
                    installationFactor = coatingIdNotNegative ? 4 : 3;
                }

                // Glue, tape and coating depend only on the area, so they are equal for every
                // stock thickness; only insulation volume and installation change with thickness.
                var glueVolume = 0.275 * surfaceArea;
                // deltaIsTest is an int, so 1000.0 keeps the division fractional; deltaIsTest /
                // 1000 would be 0 for every stock size and price no insulation.
                var insulationVolume = 1.1 * surfaceArea * (deltaIsTest / 1000.0);
                // Tape length is 2.6 times 1.1 times the area.
                var tapeLength = 2.6 * 1.1 * surfaceArea;
                var coatingArea = 1.2 * surfaceArea;

                var insulationCost = IntermediateFormulas.F46InsulationCost(bV, insulationVolume);
                var glueCost = IntermediateFormulas.F47GlueCost(bKl, glueVolume);
                var tapeCost = IntermediateFormulas.F48TapeCost(bL, tapeLength);
                var cleanerCost = IntermediateFormulas.F49CleanerCost(bOch, IntermediateFormulas.F35CleanerVolume(glueVolume, -1, -1));
                var coatingCost = IntermediateFormulas.F50CoatingCost(bPokr, coatingArea);
                var constructionCost = IntermediateFormulas.F45ConstructionCost(insulationCost, glueCost, tapeCost, cleanerCost, coatingCost);
                // Transport at kTr percent of construction cost, written inline rather than
                // through F51.
                var transportationCost = kTr / 100 * constructionCost;
                // Installation per thickness: factor times 7.1·1.56·zP divided by 1760, e.g.
                // factor 2 and zP 1000 gives 2·11076/1760 ≈ 12.59.
                var installationCost = installationFactor * (7.1 * zpPlusH) / 1760;
                var totalCost = IntermediateFormulas.F44TotalCost(constructionCost, transportationCost, installationCost);

                // deltaIsTest widens to a double key.
                dictVal.Add(deltaIsTest, MainFormulas.FEfficiencyForCapacity(investmentRecoveryTime, investmentsEfficiency, totalCost,
                    bE, z, tV, tN, k, dN, deltaIsTest, alphaN, lambdaIs, 1000));
            }

            // With every value NaN, (0, 0) is returned so callers receive a 0 thickness and 0
            // value.
            if (dictVal.Values.All(double.IsNaN))
            {
                return new KeyValuePair<double, double>(0, 0);
            }

            // Smallest efficiency value wins; its Key is a capacity stock size.
            return dictVal.OrderBy(r => r.Value).First();
        }

        /// <summary>
        /// Computes the same pairs as FIndoorsDeltais, with the material costs passed straight into
        /// one F45 call.
        /// </summary>
        private KeyValuePair<double, double> FOutdoorsDeltais(double bV, double h, double dN, double bKl, double bL,
            double bOch, double bPokr,
            double kTr, double zP, double bE, double tV, double tN, double k, double alphaN, double lambdaIs, double z,
            double coatingId)
        {
            var coatingIdNotNegative = coatingId >= 0;

            var dictVal = new Dictionary<double, double>();

            var investmentRecoveryTime = IntermediateFormulas.F39InsulationCostPerYear(0.1, 20);
            var investmentsEfficiency = IntermediateFormulas.F40InvestmentsEfficiency(8);

            var stockThicknesses = new List<int> { 3, 5, 10, 13, 15, 19, 20, 25, 30, 33, 35, 40, 45, 50, 53, 60 };

            var surfaceArea = 3.14 * dN * h * Math.Pow(10, -6) + 3.14 * Math.Pow(dN, 2) / 2 * Math.Pow(10, -6);
            var zpPlusH = 1.56 * zP;

            foreach (var deltaIsTest in stockThicknesses)
            {
                double installationFactor = 0;
                if (deltaIsTest <= 25)
                {
                    installationFactor = coatingIdNotNegative ? 2 : 1;
                }
                else if (deltaIsTest > 25 && deltaIsTest <= 50)
                {
                    installationFactor = coatingIdNotNegative ? 3 : 2;
                }
                else if (deltaIsTest > 50)
                {
                    installationFactor = coatingIdNotNegative ? 4 : 3;
                }

                var glueVolume = 0.275 * surfaceArea;
                var insulationVolume = 1.1 * surfaceArea * (deltaIsTest / 1000.0);
                var tapeLength = 2.6 * 1.1 * surfaceArea;
                var coatingArea = 1.2 * surfaceArea;

                // Same five costs as FIndoorsDeltais, nested here.
                var constructionCost = IntermediateFormulas.F45ConstructionCost(
                    IntermediateFormulas.F46InsulationCost(bV, insulationVolume),
                    IntermediateFormulas.F47GlueCost(bKl, glueVolume),
                    IntermediateFormulas.F48TapeCost(bL, tapeLength),
                    IntermediateFormulas.F49CleanerCost(bOch, IntermediateFormulas.F35CleanerVolume(glueVolume, -1, -1)),
                    IntermediateFormulas.F50CoatingCost(bPokr, coatingArea));
                var transportationCost = kTr / 100 * constructionCost;
                var installationCost = installationFactor * (7.1 * zpPlusH) / 1760;
                var totalCost = IntermediateFormulas.F44TotalCost(constructionCost, transportationCost, installationCost);

                dictVal.Add(deltaIsTest, MainFormulas.FEfficiencyForCapacity(investmentRecoveryTime, investmentsEfficiency, totalCost,
                    bE, z, tV, tN, k, dN, deltaIsTest, alphaN, lambdaIs, 1000));
            }

            if (dictVal.Values.All(double.IsNaN))
            {
                return new KeyValuePair<double, double>(0, 0);
            }

            // Smallest efficiency value wins, or (0, 0) from the NaN guard above.
            return dictVal.OrderBy(r => r.Value).First();
        }

        /// <summary>
        /// Экономическая эффективность, производимая трубной изоляцией (Вывод tизоляции на внешней стороне)
        /// </summary>
        /// <param name="bV"></param>
        /// <param name="dN"></param>
        /// <param name="bKl"></param>
        /// <param name="bL"></param>
        /// <param name="bOch"></param>
        /// <param name="bPokr"></param>
        /// <param name="kTr"></param>
        /// <param name="zP"></param>
        /// <param name="bE"></param>
        /// <param name="tV"></param>
        /// <param name="tN"></param>
        /// <param name="k"></param>
        /// <param name="alphaN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="lambdaSt"></param>
        /// <param name="deltaSt"></param>
        /// <param name="z"></param>
        /// <param name="coatingId"></param>
        /// <returns></returns>
        private KeyValuePair<double, double> F0CDefault(double bV, double dN, double bKl, double bL, double bOch,
            double bPokr, double kTr, double zP, double bE, double tV
            , double tN, double k, double alphaN, double lambdaIs, double lambdaSt, double deltaSt, double z,
            double coatingId)
        {
            // A coatingId of 0 counts as not negative.
            var coatingIdNotNegative = coatingId >= 0;

            var dictVal = new Dictionary<double, double>();

            var investmentRecoveryTime = IntermediateFormulas.F39InsulationCostPerYear(0.1, 20);
            var investmentsEfficiency = IntermediateFormulas.F40InvestmentsEfficiency(8);
            // Whole millimetres 1 to 322, so at most 322 candidates and the winner is always a
            // whole thickness.
            for (var deltaIsTest = 1; deltaIsTest <= 322; deltaIsTest++)
            {
                double installationFactor = 0;
                // Bands depend on tV and dN: at tV up to 95, dN up to 110 breaks at 40 and 65, up
                // to 114 at 25 and 50, up to 160 at 20 and 45, larger at 25 and 50; above 95
                // always 25 and 50. E.g. tV 70, dN 130, thickness 30 gives 2 with a negative
                // coatingId and 3 with coatingId 0.
                if (tV <= 95)
                {
                    if (dN <= 110)
                    {
                        if (deltaIsTest <= 40)
                        {
                            installationFactor = coatingIdNotNegative ? 2 : 1;
                        }
                        else if (deltaIsTest > 40 && deltaIsTest <= 65)
                        {
                            installationFactor = coatingIdNotNegative ? 3 : 2;
                        }
                        else if (deltaIsTest > 65)
                        {
                            installationFactor = coatingIdNotNegative ? 4 : 3;
                        }
                    }
                    else if (dN <= 114)
                    {
                        // dN above 110 up to 114 uses the 25 and 50 breaks.
                        if (deltaIsTest <= 25)
                        {
                            installationFactor = coatingIdNotNegative ? 2 : 1;
                        }
                        else if (deltaIsTest > 25 && deltaIsTest <= 50)
                        {
                            installationFactor = coatingIdNotNegative ? 3 : 2;
                        }
                        else if (deltaIsTest > 50)
                        {
                            installationFactor = coatingIdNotNegative ? 4 : 3;
                        }
                    }
                    else if (dN <= 160)
                    {
                        // dN above 114 up to 160 uses the lower 20 and 45 breaks, so a thickness
                        // of 21 already gets the middle factor.
                        if (deltaIsTest <= 20)
                        {
                            installationFactor = coatingIdNotNegative ? 2 : 1;
                        }
                        else if (deltaIsTest > 20 && deltaIsTest <= 45)
                        {
                            installationFactor = coatingIdNotNegative ? 3 : 2;
                        }
                        else if (deltaIsTest > 45)
                        {
                            installationFactor = coatingIdNotNegative ? 4 : 3;
                        }
                    }
                    else
                    {
                        // Larger dN returns to the 25 and 50 breaks.
                        if (deltaIsTest <= 25)
                        {
                            installationFactor = coatingIdNotNegative ? 2 : 1;
                        }
                        else if (deltaIsTest > 25 && deltaIsTest <= 50)
                        {
                            installationFactor = coatingIdNotNegative ? 3 : 2;
                        }
                        else if (deltaIsTest > 50)
                        {
                            installationFactor = coatingIdNotNegative ? 4 : 3;
                        }
                    }
                }
                else if (tV > 95)
                {
                    // Above 95 the bands ignore dN; a NaN tV takes neither branch and leaves the
                    // factor 0.
                    if (deltaIsTest <= 25)
                    {
                        installationFactor = coatingIdNotNegative ? 2 : 1;
                    }
                    else if (deltaIsTest > 25 && deltaIsTest <= 50)
                    {
                        installationFactor = coatingIdNotNegative ? 3 : 2;
                    }
                    else if (deltaIsTest > 50)
                    {
                        installationFactor = coatingIdNotNegative ? 4 : 3;
                    }
                }

                // Computed once per thickness for both glue cost and cleaner volume.
                var glueVolume = IntermediateFormulas.F31InsulationGlueVolume(deltaIsTest, dN, 1);
                var insulationCost = IntermediateFormulas.F46InsulationCost(bV,
                    IntermediateFormulas.F41PipeInsulationMaterialVolume(
                        dN,
                        deltaIsTest));
                var glueCost = IntermediateFormulas.F47GlueCost(bKl, glueVolume);
                var tapeLength = IntermediateFormulas.F33InsulationTapeLength(dN, deltaIsTest, 1);
                var tapeCost = IntermediateFormulas.F48TapeCost(bL, tapeLength);
                var cleanerVolume = IntermediateFormulas.F35CleanerVolume(glueVolume, -1, -1);
                var cleanerCost = IntermediateFormulas.F49CleanerCost(bOch, cleanerVolume);
                var coatingArea = IntermediateFormulas.F36CoatingAreaForPipeInsulation(dN, deltaIsTest, 1);
                var coatingCost = IntermediateFormulas.F50CoatingCost(bPokr, coatingArea);
                var constructionCost = IntermediateFormulas.F45ConstructionCost(insulationCost, glueCost, tapeCost, cleanerCost, coatingCost);
                // kTr is divided by 100 before F51, as in the reverse methods.
                var transportationCost = IntermediateFormulas.F51TransportationCost(kTr / 100, constructionCost);
                // 3.77 is the value the pipe searches pass to F52, alongside 1.56·zP.
                var installationCost = IntermediateFormulas.F52InstallationCost(installationFactor, 3.77, 1.56 * zP);
                var totalCost = IntermediateFormulas.F44TotalCost(constructionCost, transportationCost, installationCost);

                // Each thickness maps to the efficiency value for its own total cost.
                dictVal.Add(deltaIsTest, MainFormulas.F0CEfficiencyForCylindricalSurface(investmentRecoveryTime, investmentsEfficiency,
                    totalCost,
                    bE, z, tV, tN, k, dN, deltaIsTest, alphaN, lambdaIs, 1000, lambdaSt, deltaSt));
            }

            // An all-NaN result gives (0, 0), which the callers turn into 0.
            if (dictVal.Values.All(double.IsNaN))
            {
                return new KeyValuePair<double, double>(0, 0);
            }

            // The Key is the thickness the efficiency methods report and the Value the figure the
            // TotalCost methods return.
            return dictVal.OrderBy(r => r.Value).First();
        }

        /// <summary>
        /// Capacity cost search: material, glue, tape and coating are priced directly on the
        /// surfaceArea, and installation uses 7.1 in place of 3.77.
        /// </summary>
        private KeyValuePair<double, double> F0CDefaultCapacity(double bV, double dN, double h, double bKl, double bL,
            double bOch, double bPokr,
            double kTr, double zP, double bE, double tV, double tN, double k, double alphaN, double lambdaIs,
            double z, double coatingId)
        {
            var coatingIdNotNegative = coatingId >= 0;

            var dictVal = new Dictionary<double, double>();

            var investmentRecoveryTime = IntermediateFormulas.F39InsulationCostPerYear(0.1, 20);
            var investmentsEfficiency = IntermediateFormulas.F40InvestmentsEfficiency(8);

            // Area in m² from mm, the same value FIndoorsDeltais computes with 10⁻⁶.
            var surfaceArea = (3.14 * (dN / 1000) * (h / 1000)) + 3.14 *
                Math.Pow(dN / 1000, 2) / 2;

            // A double list, so deltaIs / 1000 below stays fractional, e.g. 25 gives 0.025.
            var stockThicknesses = new List<double> { 3, 5, 10, 13, 15, 19, 20, 25, 30, 33, 35, 40, 45, 50, 53, 60 };

            foreach (var deltaIs in stockThicknesses)
            {
                double installationFactor = 0;
                if (deltaIs <= 25)
                {
                    installationFactor = coatingIdNotNegative ? 2 : 1;
                }
                else if (deltaIs > 25 && deltaIs <= 50)
                {
                    installationFactor = coatingIdNotNegative ? 3 : 2;
                }
                else if (deltaIs > 50)
                {
                    installationFactor = coatingIdNotNegative ? 4 : 3;
                }

                var glueVolume = 0.275 * surfaceArea;
                // 1.1 times area times thickness in metres.
                var insulationVolume = 1.1 * surfaceArea * (deltaIs / 1000);
                var insulationCost = bV * insulationVolume;
                var glueCost = bKl * glueVolume;
                var tapeCost = bL * 2.6 * 1.1 * surfaceArea;
                // Cleaner still goes through F35 and F49 on the area-based glue volume.
                var cleanerCost = IntermediateFormulas.F49CleanerCost(bOch, IntermediateFormulas.F35CleanerVolume(glueVolume, -1, -1));
                var coatingCost = bPokr * 1.2 * surfaceArea;
                var constructionCost = IntermediateFormulas.F45ConstructionCost(insulationCost, glueCost, tapeCost, cleanerCost, coatingCost);
                var transportationCost = IntermediateFormulas.F51TransportationCost(kTr / 100, constructionCost);
                var installationCost = IntermediateFormulas.F52InstallationCost(installationFactor, 7.1, 1.56 * zP);
                var totalCost = IntermediateFormulas.F44TotalCost(constructionCost, transportationCost, installationCost);

                // Efficiency for this stock thickness with its own total cost.
                dictVal.Add(deltaIs, MainFormulas.FEfficiencyForCapacity(investmentRecoveryTime, investmentsEfficiency, totalCost,
                    bE, z, tV, tN, k, dN, deltaIs, alphaN, lambdaIs, 1000));
            }


            // All-NaN guard, as in the other searches.
            if (dictVal.Values.All(double.IsNaN))
            {
                return new KeyValuePair<double, double>(0, 0);
            }

            // Smallest efficiency value; its Value is what the capacity TotalCost methods return.
            return dictVal.OrderBy(r => r.Value).First();
        }

        /// <summary>
        /// Prices one given thickness the same way F0CDefaultCapacity prices each stock size, so it
        /// accepts thicknesses outside the stock list.
        /// </summary>
        private KeyValuePair<double, double> F0CDefaultCapacity2(double deltaIs, double bV, double dN, double h,
            double bKl, double bL,
            double bOch, double bPokr,
            double kTr, double zP, double bE, double tV, double tN, double k, double alphaN, double lambdaIs,
            double z,
            double coatingId)
        {
            var coatingIdNotNegative = coatingId >= 0;

            var investmentRecoveryTime = IntermediateFormulas.F39InsulationCostPerYear(0.1, 20);
            var investmentsEfficiency = IntermediateFormulas.F40InvestmentsEfficiency(8);

            var surfaceArea = (3.14 * (dN / 1000) * (h / 1000)) + 3.14 *
                Math.Pow(dN / 1000, 2) / 2;

            // Capacity bands at 25 and 50.
            double installationFactor = 0;
            if (deltaIs <= 25)
            {
                installationFactor = coatingIdNotNegative ? 2 : 1;
            }
            else if (deltaIs > 25 && deltaIs <= 50)
            {
                installationFactor = coatingIdNotNegative ? 3 : 2;
            }
            else if (deltaIs > 50)
            {
                installationFactor = coatingIdNotNegative ? 4 : 3;
            }

            var glueVolume = 0.275 * surfaceArea;
            var insulationVolume = 1.1 * surfaceArea * (deltaIs / 1000);
            var insulationCost = bV * insulationVolume;
            var glueCost = bKl * glueVolume;
            var tapeCost = bL * 2.6 * 1.1 * surfaceArea;
            var cleanerCost = IntermediateFormulas.F49CleanerCost(bOch, IntermediateFormulas.F35CleanerVolume(glueVolume, -1, -1));
            var coatingCost = bPokr * 1.2 * surfaceArea;
            var constructionCost = IntermediateFormulas.F45ConstructionCost(insulationCost, glueCost, tapeCost, cleanerCost, coatingCost);
            var transportationCost = IntermediateFormulas.F51TransportationCost(kTr / 100, constructionCost);
            var installationCost = IntermediateFormulas.F52InstallationCost(installationFactor, 7.1, 1.56 * zP);
            var totalCost = IntermediateFormulas.F44TotalCost(constructionCost, transportationCost, installationCost);

            // A one-entry dictionary holding the given thickness and its efficiency.
            var dictVal = new Dictionary<double, double>
            {
                {
                    deltaIs, MainFormulas.FEfficiencyForCapacity(investmentRecoveryTime, investmentsEfficiency, totalCost,
                        bE, z, tV, tN, k, dN, deltaIs, alphaN, lambdaIs, 1000)
                }
            };

            // First finds that one entry, so the pair is (deltaIs, efficiency); a NaN efficiency
            // comes back as it is, since there is no NaN guard here.
            return dictVal.First(r => r.Key == deltaIs);
        }

        /// <summary>
        /// Scans every capacity stock size and returns the one whose key equals deltaIsVal.
        /// </summary>
        private KeyValuePair<double, double> F0CDefaultCapacity21(double deltaIsVal, double bV, double dN, double h,
            double bKl, double bL,
            double bOch, double bPokr,
            double kTr, double zP, double bE, double tV, double tN, double k, double alphaN, double lambdaIs,
            double z,
            double coatingId)
        {
            var coatingIdNotNegative = coatingId >= 0;

            var dictVal = new Dictionary<double, double>();

            var investmentRecoveryTime = IntermediateFormulas.F39InsulationCostPerYear(0.1, 20);
            var investmentsEfficiency = IntermediateFormulas.F40InvestmentsEfficiency(8);

            double surfaceArea = (3.14 * (dN / 1000) * (h / 1000)) + 3.14 *
                Math.Pow(dN / 1000, 2) / 2;

            var stockThicknesses = new List<double> { 3, 5, 10, 13, 15, 19, 20, 25, 30, 33, 35, 40, 45, 50, 53, 60 };

            foreach (var deltaIs in stockThicknesses)
            {
                double installationFactor = 0;
                if (deltaIs <= 25)
                {
                    installationFactor = coatingIdNotNegative ? 2 : 1;
                }
                else if (deltaIs > 25 && deltaIs <= 50)
                {
                    installationFactor = coatingIdNotNegative ? 3 : 2;
                }
                else if (deltaIs > 50)
                {
                    installationFactor = coatingIdNotNegative ? 4 : 3;
                }

                double glueVolume = 0.275 * surfaceArea;
                double insulationVolume = 1.1 * surfaceArea * (deltaIs / 1000);
                double insulationCost = bV * insulationVolume;
                double glueCost = bKl * glueVolume;
                double tapeCost = bL * 2.6 * 1.1 * surfaceArea;
                double cleanerCost = IntermediateFormulas.F49CleanerCost(bOch,
                    IntermediateFormulas.F35CleanerVolume(glueVolume, -1, -1));
                double coatingCost = bPokr * 1.2 * surfaceArea;
                double constructionCost = IntermediateFormulas.F45ConstructionCost(insulationCost, glueCost, tapeCost, cleanerCost, coatingCost);
                double transportationCost = IntermediateFormulas.F51TransportationCost(kTr / 100, constructionCost);
                double installationCost = IntermediateFormulas.F52InstallationCost(installationFactor, 7.1, 1.56 * zP);
                double totalCost = IntermediateFormulas.F44TotalCost(constructionCost, transportationCost, installationCost);

                dictVal.Add(deltaIs, MainFormulas.FEfficiencyForCapacity(investmentRecoveryTime, investmentsEfficiency, totalCost,
                    bE, z, tV, tN, k, dN, deltaIs, alphaN, lambdaIs, 1000));
            }

            if (dictVal.Values.All(double.IsNaN))
            {
                return new KeyValuePair<double, double>(0, 0);
            }

            // A deltaIsVal outside the stock list makes First throw InvalidOperationException,
            // unless every value was NaN and (0, 0) returned first.
            return dictVal.First(r => r.Key == deltaIsVal);
        }


        /// <summary>
        /// Тепловой поток по наружной поверхности тепловой изоляции в кабельном канале (с трубо- и водопроводом)
        /// </summary>
        /// <param name="tV"></param>
        /// <param name="tN"></param>
        /// <param name="k"></param>
        /// <param name="alphaN"></param>
        /// <param name="dN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="deltaSt"></param>
        /// <param name="lambdaSt"></param>
        /// <param name="qL"></param>
        /// <returns></returns>
        public double FWaterSupplyConduitOutdoorsColdHeatFlow(double tV, double tN, double k, double alphaN
            , double dN, double lambdaIs, double deltaSt, double lambdaSt, double qL)
        {
            var dictVal = new Dictionary<double, double>();
            // Scans 0.1 to 322 with F1C including the wall.
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, i,
                    lambdaIs, 1000, deltaSt, lambdaSt));
            }

            // Closest flow at or below qL, or Key 0 when none qualifies.
            double returnVal = Math.Round(
                dictVal.OrderByDescending(r => r.Value - qL).Where(r => r.Value <= qL).FirstOrDefault().Key, 2);
            // The water list has no bands, so every value rounds up, e.g. 10.5 gives 13.
            return IsolationRound(returnVal, "water");
        }

        public double FWaterSupplyConduitOutdoorsColdHeatFlowReverse(double deltaIs, double tV, double tN, double k,
            double alphaN,
            double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            // Single F1C evaluation at the given thickness.
            var qL = MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, deltaIs, lambdaIs,
                1000, deltaSt,
                lambdaSt);
            return IntermediateFormulas.CheckValue(Math.Round(qL, 2));
        }

        /// <summary>
        /// Изменение температуры вещества трубопровод (в кабельном канале)
        /// </summary>
        /// <param name="k"></param>
        /// <param name="l"></param>
        /// <param name="tVPrime"></param>
        /// <param name="tVDoublePrime"></param>
        /// <param name="tN"></param>
        /// <param name="gM"></param>
        /// <param name="cP"></param>
        /// <param name="alphaN"></param>
        /// <param name="dN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="deltaSt"></param>
        /// <param name="lambdaSt"></param>
        /// <returns></returns>
        public double FWaterSupplyConduitOutdoorsColdTemperatureChange(double k, double l, double tVPrime,
            double tVDoublePrime, double tN,
            double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Same ratio test as the heating methods decides between F4C1 and F4C2.
            var useLogFormula = (tVPrime - tN) / (tVDoublePrime - tN) >= 2;
            for (var i = 0.1; i <= 322; i += 0.1)
            {
                if (useLogFormula)
                {
                    dictVal.Add(i, MainFormulas.F4C1SubstanceTemperatureChangeForPipeline1(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
                else
                {
                    dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
            }

            var deltaIsVal = Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            // Rounded up to the water list, with no down-rounding bands.
            return IsolationRound(deltaIsVal, "water");
        }

        public double FWaterSupplyConduitOutdoorsColdTemperatureChangeReverse(double deltaIs, double k, double l,
            double tVPrime,
            double tN, double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt,
            double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Candidate outlet temperatures walk from tVPrime toward tN.
            var step = tN < tVPrime ? -0.1 : 0.1;
            for (var i = tVPrime; (step < 0 && i >= tN) || (step > 0 && i <= tN); i += step)
            {
                dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, i, tN,
                    gM, cP,
                    alphaN, dN, lambdaIs, deltaSt, lambdaSt, deltaIs, 1000));
            }

            // Temperature of the entry with the lowest F4C2 result.
            return Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
        }

        public double FWaterSupplySewerageOutdoorColdFrostProtection(double z, double k, double tV, double tZ,
            double rhoV, double cP, double tN, double kZ, double rV, double alphaN, double dN, double lambdaIs,
            double deltaSt, double lambdaSt, double omega, double cN)
        {
            double deltaIs;

            // v depends only on dN and deltaSt and is computed once.
            var v = IntermediateFormulas.F22SubstanceVolumeForPipeline(dN, deltaSt);

            // Scans from 1 in 0.1 steps for the first thickness whose F20 result exceeds z.
            for (deltaIs = 1;
                deltaIs <= 322;
                deltaIs += 0.1)
            {
                // kZ is passed as given here; FHeatingPlumbingOutdoorsFrostProtection divides it
                // by 100 first.
                if (MainFormulas.F20TimeStorageMaterialInTheTank(tV, tZ, v, rhoV, cP, tN, kZ, rV, alphaN, dN, deltaIs,
                        lambdaIs, deltaSt, k) > z)
                {
                    break;
                }
            }

            // Without a match the loop ends just above 322, and IsolationRoundSpecial rounds that
            // to 322.
            return IsolationRoundSpecial(Math.Round(deltaIs, 2), "water");
        }

        public double FWaterSupplySewerageOutdoorColdFrostProtectionReverse(double deltaIs, double k, double tV,
            double tZ,
            double rhoV, double cP, double tN, double kZ, double rV, double alphaN, double dN, double lambdaIs,
            double deltaSt, double lambdaSt, double omega, double cN)
        {
            var dictVal = new Dictionary<double, double>();

            var v = IntermediateFormulas.F22SubstanceVolumeForPipeline(dN, deltaSt);

            // The F20 result for the given thickness, rounded to two places.
            return Math.Round(MainFormulas.F20TimeStorageMaterialInTheTank(tV, tZ, v, rhoV, cP, tN, kZ, rV, alphaN, dN,
                deltaIs, lambdaIs,
                deltaSt, k), 2);
        }

        public double FWaterSupplyConduitIndoorsColdTemperatureChange(double k, double l, double tVPrime,
            double tVDoublePrime, double tN,
            double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Formula choice for the whole scan, as in the other temperature-change methods.
            var useLogFormula = (tVPrime - tN) / (tVDoublePrime - tN) >= 2;
            for (var i = 0.1; i <= 322; i += 0.1)
            {
                if (useLogFormula)
                {
                    dictVal.Add(i, MainFormulas.F4C1SubstanceTemperatureChangeForPipeline1(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
                else
                {
                    dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
            }

            var deltaIsVal = Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            // Water rounding, so the result always goes up to a stock size.
            return IsolationRound(deltaIsVal, "water");
        }

        public double FWaterSupplyConduitIndoorsColdTemperatureChangeReverse(double deltaIs, double k, double l,
            double tVPrime,
            double tN, double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt,
            double lambdaSt)
        {
            // A zero gM with zero thickness returns tN at once, without a scan.
            if (gM == 0 && deltaIs == 0)
            {
                return tN;
            }

            var dictVal = new Dictionary<double, double>();
            // Otherwise candidates run from tVPrime toward tN in 0.1 steps.
            var step = tN < tVPrime ? -0.1 : 0.1;
            for (var i = tVPrime; (step < 0 && i >= tN) || (step > 0 && i <= tN); i += step)
            {
                dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, i, tN,
                    gM, cP,
                    alphaN, dN, lambdaIs, deltaSt, lambdaSt, deltaIs, 1000));
            }

            return Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
        }

        public double FWaterSupplyConduitIndoorsHotterTemperatureChange(double k, double l, double tVPrime,
            double tVDoublePrime, double tN, double gM, double cP, double alphaN, double dN, double lambdaIs,
            double deltaSt, double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Same formula choice as the cold variant.
            var useLogFormula = (tVPrime - tN) / (tVDoublePrime - tN) >= 2;
            for (var i = 0.1; i <= 322; i += 0.1)
            {
                if (useLogFormula)
                {
                    dictVal.Add(i, MainFormulas.F4C1SubstanceTemperatureChangeForPipeline1(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
                else
                {
                    dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
            }

            var deltaIsVal = Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            // Rounded up to the water list.
            return IsolationRound(deltaIsVal, "water");
        }

        public double FWaterSupplyConduitIndoorsHotterTemperatureChangeReverse(double deltaIs, double k, double l,
            double tVPrime,
            double tN, double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt,
            double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Same candidate walk toward tN as the cold reverse, with no early return.
            var step = tN < tVPrime ? -0.1 : 0.1;
            for (var i = tVPrime; (step < 0 && i >= tN) || (step > 0 && i <= tN); i += step)
            {
                dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, i, tN,
                    gM, cP,
                    alphaN, dN, lambdaIs, deltaSt, lambdaSt, deltaIs, 1000));
            }

            return Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
        }

        public double FWaterSupplyPipelineIndoorHotTemperatureChange(double k, double l, double tVPrime,
            double tVDoublePrime, double tN, double gM, double cP, double alphaN, double dN, double lambdaIs,
            double deltaSt, double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Same formula choice again.
            var useLogFormula = (tVPrime - tN) / (tVDoublePrime - tN) >= 2;
            for (var i = 0.1; i <= 322; i += 0.1)
            {
                if (useLogFormula)
                {
                    dictVal.Add(i, MainFormulas.F4C1SubstanceTemperatureChangeForPipeline1(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
                else
                {
                    dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
            }

            var deltaIsVal = Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            // Water rounding of the winning thickness.
            return IsolationRound(deltaIsVal, "water");
        }

        public double FWaterSupplyPipelineIndoorHotTemperatureChangeReverse(double deltaIs, double k, double l,
            double tVPrime,
            double tN, double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt,
            double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Candidate outlet temperatures from tVPrime toward tN.
            var step = tN < tVPrime ? -0.1 : 0.1;
            for (var i = tVPrime; (step < 0 && i >= tN) || (step > 0 && i <= tN); i += step)
            {
                dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, i, tN,
                    gM, cP,
                    alphaN, dN, lambdaIs, deltaSt, lambdaSt, deltaIs, 1000));
            }

            return Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
        }

        /// <summary>
        /// Температура транспортируемой жидкости от возможности выпадения
        /// конденсата на наружной поверхности изоляционной конструкции
        /// </summary>
        /// <param name="dN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="alphaN"></param>
        /// <param name="tN"></param>
        /// <param name="tV"></param>
        /// <param name="tR"></param>
        /// <returns></returns>
        public double FWaterSupplyPipelineIndoorColdCondensateOutside(double dN, double lambdaIs, double alphaN,
            double tN, double tV,
            double tR)
        {
            var dictVal = new Dictionary<double, double>();
            // Each thickness from 0.1 to 322 maps to its F1KC value.
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F1KCCondensationPreventionForCylindricalSurface(i, dN, lambdaIs,
                    alphaN, tN, tV));
            }

            // Among values at or above tR, the smallest wins, i.e. the thinnest layer that reaches
            // tR if the values rise with thickness; with none reaching tR, First throws
            // InvalidOperationException.
            var returnVal = Math.Round(dictVal.OrderBy(r => r.Value).First(r => r.Value >= tR).Key, 2);
            // Rounded up to the water list, with no bands.
            return IsolationRoundSpecial(returnVal, "water");
        }

        public double FWaterSupplyPipelineIndoorColdCondensateOutsideReverse(double deltaIs, double dN, double lambdaIs,
            double alphaN, double tN,
            double tV, double tR)
        {
            // tR1 is F1KC for the given thickness.
            var tR1 = MainFormulas.F1KCCondensationPreventionForCylindricalSurface(deltaIs, dN, lambdaIs,
                alphaN, tN, tV);

            // F14 at tN is computed once and shared by every step of the loop.
            var pnp = IntermediateFormulas.F14PartialPressureOfSaturatedSteam(tN);
            var dictVal = new Dictionary<double, double>();
            // Each whole i from 0 to 99 goes through F15 with that pressure and then F16.
            for (double i = 0; i < 100; i++)
            {
                var p2 = IntermediateFormulas.F15PartialPressureOfSteam(i, pnp);
                var tRReverse = IntermediateFormulas.F16DewPointTemperature(p2);
                dictVal.Add(i, tRReverse);
            }

            // Returns the i whose F16 result is the smallest at or above tR1; with none, First
            // throws InvalidOperationException.
            var returnVal = Math.Round(
                dictVal.OrderBy(r => r.Value).First(r => r.Value >= tR1).Key, 2);
            return returnVal;
        }

        /// <summary>
        /// Тепловой поток по наружной поверхности тепловой изоляции внутри помещения
        /// </summary>
        /// <param name="tV"></param>
        /// <param name="tN"></param>
        /// <param name="k"></param>
        /// <param name="alphaN"></param>
        /// <param name="dN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="deltaSt"></param>
        /// <param name="lambdaSt"></param>
        /// <param name="qL"></param>
        /// <returns></returns>
        public double FWaterSupplyPipelineIndoorColdHeatFlow(double tV, double tN, double k, double alphaN
            , double dN, double lambdaIs, double deltaSt, double lambdaSt, double qL)
        {
            var dictVal = new Dictionary<double, double>();
            // Scans 0.1 to 322 with the wall included.
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, i,
                    lambdaIs, 1000, deltaSt, lambdaSt));
            }

            // Closest flow at or below qL, or Key 0 when every flow exceeds it.
            double returnVal = Math.Round(
                dictVal.OrderByDescending(r => r.Value - qL).Where(r => r.Value <= qL).FirstOrDefault().Key, 2);
            // Rounded up to the water list.
            return IsolationRound(returnVal, "water");
        }

        public double FWaterSupplyPipelineIndoorColdHeatFlowReverse(double deltaIs, double tV, double tN, double k,
            double alphaN,
            double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            // Single F1C evaluation for the given thickness.
            var qL = MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, deltaIs, lambdaIs,
                1000, deltaSt,
                lambdaSt);
            return IntermediateFormulas.CheckValue(Math.Round(qL, 2));
        }

        /// <summary>
        /// Температура на поверхности тепловой изоляции внутри помещения
        /// </summary>
        /// <param name="tV"></param>
        /// <param name="tP"></param>
        /// <param name="tN"></param>
        /// <param name="dN"></param>
        /// <param name="alphaN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="lambdaSt"></param>
        /// <param name="deltaSt"></param>
        /// <returns></returns>
        public double FWaterSupplyPipelineIndoorsHotterSurfaceTemperature(double tV, double tP, double tN, double dN
            , double alphaN, double lambdaIs, double lambdaSt, double deltaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Each thickness maps to F2C for the requested tP.
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F2CSurfaceTemperatureForCylindricalSurface(tV, tP, tN, dN, alphaN,
                    lambdaIs, lambdaSt, deltaSt, i));
            }

            // The thickness with the lowest F2C value wins.
            var deltaIsVal =
                Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            // Uses IsolationRound with the water list, which has no bands, so it rounds up like
            // IsolationRoundSpecial.
            return IsolationRound(deltaIsVal, "water");
        }

        public double FWaterSupplyPipelineIndoorsHotterSurfaceTemperatureReverse(double deltaIs, double tV, double tN,
            double dN, double alphaN,
            double lambdaIs, double lambdaSt, double deltaSt)
        {
            Dictionary<double, double> dictVal = new Dictionary<double, double>();

            // Candidate surface temperatures run from the lower to the higher of tV and tN.
            var min = Math.Min(tV, tN);
            var max = Math.Max(tV, tN);

            // Steps of 0.1 with the thickness fixed.
            for (var i = min; i <= max; i += 0.1)
            {
                dictVal.Add(i,
                    MainFormulas.F2CSurfaceTemperatureForCylindricalSurface(tV, i, tN, dN, alphaN, lambdaIs, lambdaSt,
                        deltaSt, deltaIs));
            }

            // Returns the candidate temperature with the lowest F2C result.
            var returnVal = Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            return returnVal;
        }

        /// <summary>
        /// Тепловой поток по наружной поверхности тепловой изоляции внутри помещения
        /// </summary>
        /// <param name="tV"></param>
        /// <param name="tN"></param>
        /// <param name="k"></param>
        /// <param name="alphaN"></param>
        /// <param name="dN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="deltaSt"></param>
        /// <param name="lambdaSt"></param>
        /// <param name="qL"></param>
        /// <returns></returns>
        public double FWaterSupplyPipelineIndoorHotHeatFlow(double tV, double tN, double k, double alphaN
            , double dN, double lambdaIs, double deltaSt, double lambdaSt, double qL)
        {
            var dictVal = new Dictionary<double, double>();
            // Same heat-flux scan as the cold variant.
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, i,
                    lambdaIs, 1000, deltaSt, lambdaSt));
            }

            // Largest flow not above qL, or 0 when none exists.
            double returnVal = Math.Round(
                dictVal.OrderByDescending(r => r.Value - qL).Where(r => r.Value <= qL).FirstOrDefault().Key, 2);
            return IsolationRound(returnVal, "water");
        }

        public double FWaterSupplyPipelineIndoorHotHeatFlowReverse(double deltaIs, double tV, double tN, double k,
            double alphaN,
            double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            // Single F1C evaluation at deltaIs.
            var qL = MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, deltaIs, lambdaIs,
                1000, deltaSt,
                lambdaSt);
            return IntermediateFormulas.CheckValue(Math.Round(qL, 2));
        }

        public double FWaterSupplyPipelineOutdoorsColdTemperatureChange(double k, double l, double tVPrime,
            double tVDoublePrime, double tN,
            double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Formula choice once for the scan.
            var useLogFormula = (tVPrime - tN) / (tVDoublePrime - tN) >= 2;
            for (var i = 0.1; i <= 322; i += 0.1)
            {
                if (useLogFormula)
                {
                    dictVal.Add(i, MainFormulas.F4C1SubstanceTemperatureChangeForPipeline1(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
                else
                {
                    dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
            }

            var deltaIsVal = Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            // Rounded up to the water list.
            return IsolationRound(deltaIsVal, "water");
        }

        public double FWaterSupplyPipelineOutdoorsColdTemperatureChangeReverse(double deltaIs, double k, double l,
            double tVPrime,
            double tN, double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt,
            double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Candidate outlet temperatures walk toward tN.
            var step = tN < tVPrime ? -0.1 : 0.1;
            for (var i = tVPrime; (step < 0 && i >= tN) || (step > 0 && i <= tN); i += step)
            {
                dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, i, tN,
                    gM, cP,
                    alphaN, dN, lambdaIs, deltaSt, lambdaSt, deltaIs, 1000));
            }

            // Temperature of the entry with the lowest F4C2 value.
            return Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
        }

        public double FAirConditioningRectangularDuctAnOutdoorTemperatureChange(double lambdaIs, double tVPrime,
            double tVDoublePrime, double tN, double rhoV
            , double cP, double alphaN, double gM, double k, double h, double b, double l)
        {
            double deltaIs;

            var crossSectionArea = b * h / 1000000; // в метрах квадратных
            // Taken from F66 for the given gM, rhoV and area.
            var airVelocity = MainFormulas.F66AirFlowRateDuctWork(gM, rhoV, crossSectionArea);

            // r1 comes from F63 with the inlet and outlet temperatures, flow and duct sizes.
            var r1 = MainFormulas.F63LeftSideForRectulandarDuctWork(k, tVPrime, tVDoublePrime, tN, gM, cP, l, b, h);

            // d is the hydraulic diameter 2·b·h/(b + h) in mm, e.g. b 400 and h 200 give 266.67.
            var d = (h / 1000 * (b / 1000)) / (h / 1000 + b / 1000) * 2 * 1000;

            // r3 from F64 with gM, rhoV and length l.
            var r3 = MainFormulas.F64AboveAmountOfSubstanceToMeterLengthOfPipeline(gM, rhoV, l);

            // Air conductivity as a linear function of the mean of inlet and outside temperatures.
            var lambda15 = 0.0244 + 0.00007 * ((tVPrime + tN) / 2);
            // r4 grows with (airVelocity·d·1000/r3)^0.8 and with lambda15 over d in metres.
            var r4 = 0.018 * Math.Pow((airVelocity * d * 1000) / r3, 0.8) * (lambda15 / d * 1000);

            // r13 is r1 less 1/alphaN, less 1/r4, less the fixed 0.00003125.
            var r13 = r1 - 1 / alphaN - 1 / r4 - 0.00003125;

            // The remainder becomes a thickness through lambdaIs·1000; a negative remainder gives
            // a negative thickness, which IsolationRound returns unchanged.
            deltaIs = r13 * lambdaIs * 1000;

            // Condition list, so e.g. 21 becomes 23.
            return IsolationRound(deltaIs, "condition");
        }

        public double FAirConditioningRectangularDuctAnOutdoorTemperatureChangeReverse(double lambdaIs, double tVPrime,
            double tN, double rhoV, double cP,
            double alphaN, double gM, double k, double h, double b, double l, double deltaIs)
        {
            var crossSectionArea = b * h / 1000000; // в метрах квадратных
            // gMVal is what enters r4; gM itself is what enters r1 and r3.
            var gMVal = gM;

            // gM above 100 is passed to F66AirFlowRateDuctWork; smaller values are turned into
            // 3600·rhoV·gM·crossSectionArea, e.g. 5 with rhoV 1.2 and an area of 0.08 gives 1728.
            if (gM > 100)
            {
                gMVal = MainFormulas.F66AirFlowRateDuctWork(gM, rhoV, crossSectionArea);
            }
            else
            {
                gM = 3600 * rhoV * gM * crossSectionArea;
            }

            // In the gM > 100 branch gM is unchanged and only gMVal takes F66's result; in the
            // other branch gM is converted and gMVal keeps the original value.
            var r1 = MainFormulas.F63LeftSideForRectulandarDuctWorkReverse(k, tVPrime, tN, gM, cP, l, b, h);

            // Same hydraulic diameter as the forward method.
            var d = (h / 1000 * (b / 1000)) / (h / 1000 + b / 1000) * 2 * 1000;

            var r3 = MainFormulas.F64AboveAmountOfSubstanceToMeterLengthOfPipeline(gM, rhoV, l);

            var lambda15 = 0.0244 + 0.00007 * ((tVPrime + tN) / 2);
            // r4 uses gMVal where the forward method uses airVelocity.
            var r4 = 0.018 * Math.Pow((gMVal * d * 1000) / r3, 0.8) * (lambda15 / d * 1000);

            // x is the summed resistance over r1: outer, layer, 1/r4 and the fixed 0.00003125.
            var x = ((1 / alphaN) + (deltaIs / 1000) / lambdaIs + 1 / r4 + 0.00003125) / r1;

            // Same outlet solution as the cylinder reverses, rounded to one place; x 0.5 gives
            // exactly tN.
            return Math.Round((tVPrime * (2 * x - 1) + 2 * tN) / (1 + 2 * x), 1);
        }

        public double FAirConditioninCilindricDuctAnOutdoorTemperatureChange(double lambdaIs, double tVPrime,
            double tVDoublePrime, double tN, double rhoV
            , double cP, double alphaN, double gM, double k, double dN, double l)
        {
            var deltaIsVal = 0.0;

            var crossSectionArea = 3.14 * Math.Pow(dN, 2) / 4 / 1000000; // в метрах квадратных
            // airVelocity from F66 with the round cross-section.
            var airVelocity = MainFormulas.F66AirFlowRateDuctWork(gM, rhoV, crossSectionArea);

            // r2 is gM over rhoV over l.
            var r2 = gM / rhoV / l;

            var lambda15 = 0.0244 + 0.00007 * ((tVPrime + tN) / 2);
            var r3 = 0.018 * (Math.Pow((airVelocity * dN * 1000) / r2, 0.8) * (lambda15 / dN * 1000));
            r3 = 1000;

            // r4 is 3.6·k·l times the mean of inlet and outlet less tN.
            var r4 = 3.6 * k * l * ((tVPrime + tVDoublePrime) / 2 - tN);
            // r5 is gM·cP times the temperature drop; equal inlet and outlet make it zero.
            var r5 = gM * cP * (tVPrime - tVDoublePrime);
            // r6 is the total resistance the length l allows.
            var r6 = r4 / r5;

            // r1 is the inner term on the diameter (dN − 1)/1000.
            var r1 = 1 / (r3 * 3.14 * ((dN - 1) / 1000));
            // r7 is what remains for the outer and insulation terms.
            var r7 = r6 - r1;

            // Scans 0 to 120 mm in 0.01 mm steps for the first outer and insulation resistances
            // reaching r7 to three places.
            for (var i = 0.0; i < 120; i += 0.01)
            {
                // Outer plus insulation term for this step.
                var r8 = 1 / (alphaN * 3.14 * ((dN + 2 * i) / 1000)) +
                         1 / (6.28 * lambdaIs) * Math.Log((dN + 2 * i) / dN);

                if (Math.Round(r7, 3) <= Math.Round(r8, 3))
                {
                    deltaIsVal = i;
                    break;
                }
            }

            // When the scan leaves deltaIsVal at 0, it is set to 121, which is above 60, so
            // IsolationRound returns 121.
            if (deltaIsVal == 0)
            {
                deltaIsVal = 121;
            }

            // Condition list; 121 is above 60 and comes back as 121.
            return IsolationRound(deltaIsVal, "condition");
        }

        public double FAirConditioningCilindricDuctAnOutdoorTemperatureChangeReverse(double lambdaIs, double tVPrime,
            double tN, double rhoV, double cP, double alphaN,
            double gM, double k, double dN, double l, double deltaIs)
        {
            var crossSectionArea = 3.14 * Math.Pow(dN, 2) / 4 / 1000000; // в метрах квадратных
            // Same airVelocity as the forward method.
            var airVelocity = MainFormulas.F66AirFlowRateDuctWork(gM, rhoV, crossSectionArea);

            // r1 here is gM/rhoV/l, the r2 of the forward method.
            var r1 = gM / rhoV / l;
            var lambda15 = 0.0244 + 0.00007 * ((tVPrime + tN) / 2);
            var r2 = 0.018 * (Math.Pow((airVelocity * dN * 1000) / r1, 0.8) * (lambda15 / dN * 1000));

            // Outer, insulation, inner and wall terms for the given deltaIs.
            var r4 = 1 / (alphaN * 3.14 * ((dN + 2 * deltaIs) / 1000)) +
                     1 / (6.28 * lambdaIs) * Math.Log((dN + 2 * deltaIs) / dN) +
                     1 / (r2 * 3.14 * ((dN - 1) / 1000)) + 0.009952229299363057 * Math.Log(dN / (dN - 1));

            // r5 = 3.6·k·l/(gM·cP) turns the resistance into x.
            var r5 = 3.6 * k * l / (gM * cP);
            // r6 is x of the outlet formula.
            var r6 = r4 / r5;
            // Outlet temperature from the same mean-excess solution, rounded to one place.
            return Math.Round((tVPrime * (2 * r6 - 1) + 2 * tN) / (1 + 2 * r6), 1);
        }

        /// <summary>
        /// Расчет для полного исключения конденсации на наружной поверхности цилиндрического канала (расчет вне помещения)
        /// </summary>
        /// <param name="dN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="alphaN"></param>
        /// <param name="tN"></param>
        /// <param name="tV"></param>
        /// <param name="tR"></param>
        /// <returns></returns>
        public double FConditioningCylindricalDuctInTheRoomOutsideTheCondensate(double dN, double lambdaIs,
            double alphaN, double tN, double tV, double tR)
        {
            var dictVal = new Dictionary<double, double>();
            // Scans −100 to 400, wider than the other condensate searches and including negative
            // thicknesses; the dictionary is filled before the tR check that can return without
            // it.
            for (double i = -100; i <= 400; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F1KCCondensationPreventionForCylindricalSurface(i, dN, lambdaIs,
                    alphaN, tN, tV));
            }

            // tR below tV returns 0 without a thickness.
            if (tR < tV)
            {
                return 0;
            }

            // Smallest F1KC value at or above tR; First throws InvalidOperationException when none
            // reaches tR.
            double returnVal = dictVal.OrderBy(r => r.Value).First(r => r.Value >= tR).Key;

            // A winner below 0 or above 120 is rounded to a whole number and returned directly.
            if (returnVal < 0 || returnVal > 120)
            {
                return Math.Round(returnVal);
            }

            // The rest is rounded to two places and goes up to the condition list.
            return IsolationRoundSpecial(Math.Round(returnVal, 2), "condition");
        }

        public double FConditioningCylindricalDuctInTheRoomOutsideTheCondensateReverse(double deltaIs, double dN,
            double lambdaIs,
            double alphaN, double tN, double tV, double tR)
        {
            // tR1 is F1KC for the given thickness.
            var tR1 = MainFormulas.F1KCCondensationPreventionForCylindricalSurface(deltaIs, dN, lambdaIs,
                alphaN, tN, tV);

            // F14 at tN, shared by all 100 steps.
            var pnp = IntermediateFormulas.F14PartialPressureOfSaturatedSteam(tN);
            var dictVal = new Dictionary<double, double>();
            for (double i = 0; i < 100; i++)
            {
                var p2 = IntermediateFormulas.F15PartialPressureOfSteam(i, pnp);
                var tRReverse = IntermediateFormulas.F16DewPointTemperature(p2);
                dictVal.Add(i, tRReverse);
            }

            // The i with the smallest F16 result at or above tR1.
            var returnVal = Math.Round(
                dictVal.OrderBy(r => r.Value).First(r => r.Value >= tR1).Key, 2);
            return returnVal;
        }


        /// <summary>
        /// Расчет для полного исключения конденсации на внутренней поверхности цилиндрического канала
        /// </summary>
        /// <param name="tR"></param>
        /// <param name="tN"></param>
        /// <param name="tV"></param>
        /// <param name="alphaV"></param>
        /// <param name="dTR"></param>
        /// <param name="lambda0Is"></param>
        /// <param name="alphaN"></param>
        /// <param name="omega"></param>
        /// <param name="cN"></param>
        /// <param name="omegaV"></param>
        /// <returns></returns>
        public double FConditioningDuctCylindricalOutdoorsInsideTheCondensate(double tR, double tN, double tV,
            double alphaV, double dTR, double lambda0Is, double alphaN,
            double omega, double cN, double omegaV)
        {
            // Stays 0 when no thickness up to 300 passes the test.
            double deltaIs = 0;

            // lambdaIs from F2 with 0.0002 and both temperatures, computed once.
            var lambdaIs = IntermediateFormulas.F2InsulationThermalConductivityWrapperDuctwork(lambda0Is, 0.0002, tV,
                tN);

            // ny and lambda are linear in tV, e.g. tV 20 gives 0.00001543 and 0.02556.
            var ny = 0.0000136 + 0.0000000915 * tV;
            var lambda = 0.024 + 0.000078 * tV;

            for (double deltaIsTest = 0.1; deltaIsTest <= 300; deltaIsTest += 0.1)
            {
                // d is the insulated diameter in metres for this step.
                var d = (dTR + deltaIsTest * 2) / 1000;
                // alphaV is recomputed from d on every step, so the alphaV argument never reaches
                // F6C.
                alphaV = IntermediateFormulas.F11SubstanceHeatEmissionToInsideSurface(omegaV, d, ny, lambda);
                // Uses dTR, not d, so this part is the same at every step.
                var alphaNk = IntermediateFormulas.F8CylindricalSurfaceHeatEmissionByConvectionOutdoor(omega, dTR);
                var alphaL = IntermediateFormulas.F10CoatingHeatEmissionByRadiation(tV, tN, cN);
                // alphaN is overwritten with convection plus radiation, so the alphaN argument is
                // not used either.
                alphaN = alphaNk + alphaL;

                // F6C for this thickness with the recomputed coefficients.
                var r1 = MainFormulas.F6CInternalCondensationPreventionForCylindricalSurface(tN, tV, alphaV, dTR,
                    lambdaIs,
                    deltaIsTest, alphaN);

                // The first result above tR ends the scan.
                if (r1 > tR)
                {
                    deltaIs = deltaIsTest;
                    break;
                }
            }

            // Condition list; 0 from a failed scan stays 0.
            return IsolationRound(deltaIs, "condition");
        }

        public double FConditioningDuctCylindricalOutdoorsInsideTheCondensateReverse(double deltaIs, double tR,
            double tN, double tV,
            double alphaV, double dN, double lambdaIs,
            double alphaN)
        {
            // tR1 is F6C for the given thickness with the passed alphaV and alphaN.
            var tR1 = MainFormulas.F6CInternalCondensationPreventionForCylindricalSurface(tN, tV, alphaV, dN,
                lambdaIs,
                deltaIs, alphaN);

            // Saturation pressure at tV here, where the outside-condensate reverses use tN.
            var pnp = IntermediateFormulas.F14PartialPressureOfSaturatedSteam(tV);
            var dictVal = new Dictionary<double, double>();
            for (double i = 0; i < 100; i++)
            {
                var p2 = IntermediateFormulas.F15PartialPressureOfSteam(i, pnp);
                var tRReverse = IntermediateFormulas.F16DewPointTemperature(p2);
                dictVal.Add(i, tRReverse);
            }

            // The i with the smallest F16 result at or above tR1; none makes First throw
            // InvalidOperationException.
            var returnVal = Math.Round(
                dictVal.OrderBy(r => r.Value).First(r => r.Value >= tR1).Key, 2);
            return returnVal;
        }

        #region Формулы 11.2.7 Расчет на воздуховоды для исключения конденсации водяного пара и воздуха на тепловой эффективности воздуховодов

        /// <summary>
        /// Расчет на тепловой эффективности наружной изоляции воздуховодов круглого Сечения (в кабельном канале)
        /// </summary>
        /// <param name="tV"></param>
        /// <param name="tN"></param>
        /// <param name="k"></param>
        /// <param name="alphaN"></param>
        /// <param name="dN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="deltaSt"></param>
        /// <param name="lambdaSt"></param>
        /// <param name="qL"></param>
        /// <returns></returns>
        public double FConditioningConduitOutdoorHeatFlux(double tV, double tN, double k, double alphaN
            , double dN, double lambdaIs, double deltaSt, double lambdaSt, double qL)
        {
            var dictVal = new Dictionary<double, double>();
            // Heat-flux scan with the wall included, from 0.1.
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, i,
                    lambdaIs, 1000, deltaSt, lambdaSt));
            }

            // Largest flow at or below qL, or 0 when none qualifies.
            double returnVal = Math.Round(
                dictVal.OrderByDescending(r => r.Value - qL).Where(r => r.Value <= qL).FirstOrDefault().Key, 2);
            // conditionPipe uses the plain pipe list, rounding up without bands.
            return IsolationRound(returnVal, "conditionPipe");
        }

        public double FConditioningConduitOutdoorHeatFluxReverse(double deltaIs, double tV, double tN, double k,
            double alphaN,
            double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            // Single F1C evaluation at deltaIs.
            var qL = MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, deltaIs, lambdaIs,
                1000, deltaSt,
                lambdaSt);
            return IntermediateFormulas.CheckValue(Math.Round(qL, 2));
        }

        /// <summary>
        /// Расчет на тепловой эффективности внутренней изоляции воздуховодов круглого сечения (внутреннее заделение)
        /// </summary>
        /// <param name="tV"></param>
        /// <param name="tN"></param>
        /// <param name="k"></param>
        /// <param name="alphaN"></param>
        /// <param name="dN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="deltaSt"></param>
        /// <param name="lambdaSt"></param>
        /// <param name="qL"></param>
        /// <returns></returns>
        public double FConditioningDuctIndoorHeatFlux(double tV, double tN, double k, double alphaN
            , double dN, double lambdaIs, double deltaSt, double lambdaSt, double qL)
        {
            var dictVal = new Dictionary<double, double>();
            // Same scan as the cable-channel duct method.
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, i,
                    lambdaIs, 1000, deltaSt, lambdaSt));
            }

            double returnVal = Math.Round(
                dictVal.OrderByDescending(r => r.Value - qL).Where(r => r.Value <= qL).FirstOrDefault().Key, 2);
            // Rounded up to the pipe list.
            return IsolationRound(returnVal, "conditionPipe");
        }

        public double FConditioningDuctIndoorHeatFluxReverse(double deltaIs, double tV, double tN, double k,
            double alphaN,
            double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            // Single F1C evaluation at deltaIs.
            var qL = MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, deltaIs, lambdaIs,
                1000, deltaSt,
                lambdaSt);
            return IntermediateFormulas.CheckValue(Math.Round(qL, 2));
        }

        /// <summary>
        /// Расчет температуры транспортируемой жидкости воздуховод при возможности выпадения конденсата на наружную поверхность воздуховода
        /// </summary>
        /// <param name="dN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="alphaN"></param>
        /// <param name="tN"></param>
        /// <param name="tV"></param>
        /// <param name="tR"></param>
        /// <returns></returns>
        public double FConditioningDuctInTheRoomOutsideTheСondensate(double dN, double lambdaIs, double alphaN
            , double tN, double tV, double tR)
        {
            var dictVal = new Dictionary<double, double>();
            // Each thickness maps to its F1KC value.
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F1KCCondensationPreventionForCylindricalSurface(i, dN, lambdaIs,
                    alphaN, tN, tV));
            }

            // Smallest value at or above tR; First throws InvalidOperationException when none
            // reaches it.
            var returnVal = Math.Round(dictVal.OrderBy(r => r.Value).First(r => r.Value >= tR).Key, 2);
            // IsolationRound with conditionPipe, which rounds up like IsolationRoundSpecial.
            return IsolationRound(returnVal, "conditionPipe");
        }

        public double FConditioningDuctInTheRoomOutsideTheСondensateReverse(double deltaIs, double dN, double lambdaIs,
            double alphaN,
            double tN, double tV, double tR)
        {
            // tR1 is F1KC at the given thickness.
            var tR1 = MainFormulas.F1KCCondensationPreventionForCylindricalSurface(deltaIs, dN, lambdaIs,
                alphaN, tN, tV);

            // F14 at tN shared by all steps.
            var pnp = IntermediateFormulas.F14PartialPressureOfSaturatedSteam(tN);
            var dictVal = new Dictionary<double, double>();
            for (double i = 0; i < 100; i++)
            {
                var p2 = IntermediateFormulas.F15PartialPressureOfSteam(i, pnp);
                var tRReverse = IntermediateFormulas.F16DewPointTemperature(p2);
                dictVal.Add(i, tRReverse);
            }

            var returnVal = Math.Round(
                dictVal.OrderBy(r => r.Value).First(r => r.Value >= tR1).Key, 2);
            return returnVal;
        }

        #endregion

        #region Формулы для 11.2.7.4 Расчет на тепловую эффективность изоляции открытого воздуховода

        public double FAirConditioningRectangularDuctOutdoorsHeatFlow(double lambdaIs, double tV, double tN, double k,
            double qF, double alphaN, double omega, double b, double h)
        {
            // d is the hydraulic diameter in metres, e.g. b 400 and h 200 give 0.2667.
            var d = 2 * (b * h / (b + h)) * 0.001;
            // nV15 is linear in the mean of tV and tN.
            var nV15 = 0.0000136 + 0.0000000915 * ((tV + tN) / 2);
            var lambda15 = 0.0244000 + (tV + tN) / 2 * 0.00007;
            // omegaC scales as (omega·d/nV15)^0.8 times lambda15/d.
            var omegaC = 0.018 * Math.Pow((omega * d / nV15), 0.8) * (lambda15 / d);
            // The layer takes what remains of (tV − tN)·k/qF after 1/alphaN and 1/omegaC; e.g.
            // 1.0, 0.1 and 0.05 leave 0.85, which is 34 mm at lambdaIs 0.04.
            double deltaIs = 1000 * lambdaIs * (((tV - tN) * k) / qF - 1 / alphaN - 1 / omegaC);

            // 34 goes up to 35 in the condition list.
            return IsolationRound(deltaIs, "condition");
        }

        public double FAirConditioningRectangularDuctOutdoorsHeatFlowReverse(double deltaIs, double lambdaIs, double tV,
            double tN, double k,
            double alphaN, double omega, double b, double h)
        {
            // Same d, nV15, lambda15 and omegaC as the forward method.
            var d = 2 * (b * h / (b + h)) * 0.001;
            var nV15 = 0.0000136 + 0.0000000915 * ((tV + tN) / 2);
            var lambda15 = 0.0244000 + (tV + tN) / 2 * 0.00007;
            var omegaC = 0.018 * Math.Pow((omega * d / nV15), 0.8) * (lambda15 / d);

            // Inverts it: 34 mm gives (tV − tN)·k/(0.85 + 0.1 + 0.05), the flow the forward
            // example started from.
            return Math.Round((tV - tN) * k / ((deltaIs / (1000 * lambdaIs)) + 1 / alphaN + 1 / omegaC), 2);
        }

        #endregion

        #region Формулы для интегольного воздуховода (11.2.7.5)

        public double FAirConditioningCylindricalDuctIndoorsHeatFlow(double tV, double tN, double k, double alphaN
            , double dN, double lambdaIs, double qL)
        {
            var deltaIs = 0.0;

            // r4 is the total resistance the given flow allows.
            var r4 = (tV - tN) * k / qL;
            // r5 is the fixed inner term on dN in metres.
            var r5 = 1 / (3140 * (dN / 1000)) + 1 / (6.28 * lambdaIs) * Math.Log(dN / dN);
            // r6 is left for the outer and insulation terms.
            var r6 = r4 - r5;
            // Scans 0 to 120 mm for the first outer and insulation resistances reaching the
            // remaining part to two places; 0 if none does.
            for (var i = 0.0; i < 120; i += 0.1)
            {
                var r7 = 1 / (alphaN * 3.14 * ((dN + 2 * i) / 1000)) +
                         1 / (6.28 * lambdaIs) * Math.Log((dN + 2 * i) / dN);
                if (Math.Round(r6, 2) <= Math.Round(r7, 2))
                {
                    deltaIs = i;
                    break;
                }
            }

            // Condition list; 0 when no thickness reaches r6.
            return IsolationRound(deltaIs, "condition");
        }

        public double FAirConditioningCylindricalDuctIndoorsHeatFlowReverse(double deltaIs, double tV, double tN,
            double k, double alphaN, double dN, double lambdaIs)
        {
            // Temperature difference times k.
            var r9 = (tV - tN) * k;
            // Outer plus insulation term for the given thickness.
            var r10 = 1 / (alphaN * 3.14 * ((dN + 2 * deltaIs) / 1000)) +
                      1 / (6.28 * lambdaIs) * Math.Log((dN + 2 * deltaIs) / dN);
            // Inner term with the fixed 3140.
            var r12 = 1 / (3140 * (dN / 1000));
            var lambda15 = 0.0244 + (tV + tN) / 2 * 0.00007;
            var r14 = 1 / (6.28 * lambda15) * Math.Log(dN / dN);
            // Sum of the terms.
            var r15 = r10 + r12 + r14;

            // Flow rounded to two places.
            return Math.Round((r9 / r15), 2);
        }

        #endregion

        #region Формулы для расчет на тепловую эффективность изоляции воздуховода прямоугольного сечения (внутреннее замыкание)

        public double FAirConditioningRectangularDuctIndoorHeatFlow(double lambdaIs, double tV, double tN, double k,
            double qF, double alphaN, double omega, double b, double h)
        {
            // Same hydraulic diameter and film values as the outdoor rectangular method.
            var d = 2 * (b * h / (b + h)) * 0.001;
            var nV15 = 0.0000136 + 0.0000000915 * ((tV + tN) / 2);
            var lambda15 = 0.0244000 + (tV + tN) / 2 * 0.00007;
            var omegaC = 0.018 * Math.Pow((omega * d / nV15), 0.8) * (lambda15 / d);
            // Same closed form, so indoor and outdoor give equal thickness for equal arguments.
            double deltaIs = 1000 * lambdaIs * (((tV - tN) * k) / qF - 1 / alphaN - 1 / omegaC);

            return IsolationRound(deltaIs, "condition");
        }

        public double FAirConditioningRectangularDuctIndoorHeatFlowReverse(double deltaIs, double lambdaIs, double tV,
            double tN, double k,
            double alphaN, double omega, double b, double h)
        {
            var d = 2 * (b * h / (b + h)) * 0.001;
            var nV15 = 0.0000136 + 0.0000000915 * ((tV + tN) / 2);
            var lambda15 = 0.0244000 + (tV + tN) / 2 * 0.00007;
            var omegaC = 0.018 * Math.Pow((omega * d / nV15), 0.8) * (lambda15 / d);
            // Same inverse as the outdoor reverse.
            return Math.Round((tV - tN) * k / ((deltaIs / (1000 * lambdaIs)) + 1 / alphaN + 1 / omegaC), 2);
        }

        #endregion

        #region Формулы для расчет на тепловую эффективность гибкого воздуховода (внутреннее заделение)

        public double FAirConditioningCylindricalDuctOutdoorsHeatFlow(double lambdaIs, double tV, double tN,
            double k, double qF, double alphaN, double d)
        {
            // r9 is the total resistance the flow allows.
            var r9 = (tV - tN) * k / qF;
            // r10 is the inner term on d in metres.
            var r10 = 1 / (3140 * (d / 1000)) + 0.0035073935856786104 * Math.Log(d / d);
            // r11 is left for the outer and insulation terms.
            var r11 = r9 - r10;
            double deltaIs = 0;

            for (var i = 0.0; i < 200; i += 0.1)
            {
                // Outer plus insulation term for this step.
                var r22 = 1 / (alphaN * 3.14 * ((d + 2 * i) / 1000)) +
                          1 / (6.28 * lambdaIs) * Math.Log((d + 2 * i) / d);
                // First thickness within 0.003 of r11 or above it, on values rounded to three
                // places; 0 if no thickness up to 200 mm gets there.
                if (Math.Round(r11, 3) - Math.Round(r22, 3) < 0.003)
                {
                    deltaIs = i;
                    break;
                }
            }

            // Condition list; 0 from a failed scan stays 0.
            return IsolationRound(deltaIs, "condition");
        }

        public double FAirConditioningCylindricalDuctOutdoorsHeatFlowReverse(double deltaIs, double lambdaIs, double tV,
            double tN, double k, double alphaN,
            double d)
        {
            // Temperature difference times k.
            var r9 = (tV - tN) * k;
            var r10 = 1 / (alphaN * 3.14 * ((d + 2 * deltaIs) / 1000));
            var r11 = 1 / (6.28 * lambdaIs) * Math.Log((d + 2 * deltaIs) / d);
            var r12 = 1 / (3140 * (d / 1000));
            var r13 = 0.0035073935856786104 * Math.Log(d / d);

            // Flow through outer, layer, inner and r13 terms.
            var returnVal = r9 / (r10 + r11 + r12 + r13);
            return Math.Round(returnVal, 2);
        }

        #endregion

        #region Формулы для расчет на тепловую эффективность изоляции воздуховода прямоугольного сечения на внутреннюю конденсацию

        /// <summary>
        /// Расчет на тепловую эффективность изоляции воздуховода прямоугольного сечения на внутреннюю конденсацию (внутреннее заделение)
        /// </summary>
        /// <param name="lambdaIs"></param>
        /// <param name="alphaN"></param>
        /// <param name="tN"></param>
        /// <param name="tV"></param>
        /// <param name="tR"></param>
        /// <returns></returns>
        public double FAirConditioningRectangularDuctIndoorCondensateOutside(double lambdaIs, double alphaN
            , double tN, double tV, double tR)
        {
            var dictVal = new Dictionary<double, double>();
            // Flat-surface F1KP for each thickness.
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F1KPCondensationPreventionForFlatSurface(i, lambdaIs, alphaN, tN, tV));
            }

            // Smallest value at or above tR; First throws when none reaches tR.
            double returnVal = Math.Round(
                dictVal.OrderBy(r => r.Value).First(r => r.Value >= tR).Key, 2);
            // Goes up to the next condition size.
            return IsolationRoundSpecial(returnVal, "condition");
        }

        public double FAirConditioningRectangularDuctIndoorCondensateOutsideReverse(double deltaIs, double lambdaIs,
            double alphaN,
            double tN, double tV, double tR)
        {
            // tR1 is F1KP at the given thickness.
            var tR1 = MainFormulas.F1KPCondensationPreventionForFlatSurface(deltaIs, lambdaIs, alphaN,
                tN, tV);

            // F14 at tN shared by every step.
            var pnp = IntermediateFormulas.F14PartialPressureOfSaturatedSteam(tN);
            var dictVal = new Dictionary<double, double>();
            for (double i = 0; i < 100; i++)
            {
                var p2 = IntermediateFormulas.F15PartialPressureOfSteam(i, pnp);
                var tRReverse = IntermediateFormulas.F16DewPointTemperature(p2);
                dictVal.Add(i, tRReverse);
            }

            var returnVal = Math.Round(
                dictVal.OrderBy(r => r.Value).First(r => r.Value >= tR1).Key, 2);
            return returnVal;
        }

        /// <summary>
        /// Расчет на тепловую эффективность изоляции воздуховода прямоугольного сечения на внутреннюю конденсацию (наружное заделение)
        /// </summary>
        /// <param name="tR"></param>
        /// <param name="tN"></param>
        /// <param name="tV"></param>
        /// <param name="alphaV"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="alphaN"></param>
        /// <returns></returns>
        public double FAirConditioningRectangularDuctOutdoorsCondensateInside(double tR, double tN, double tV,
            double alphaV,
            double lambdaIs, double alphaN)
        {
            // Closed form: e.g. tV 10, tN 25, tR 15, alphaV 10, alphaN 10, lambdaIs 0.04 gives
            // 1000·0.04·(0.2 − 0.1) = 4 mm; tV equal to tR divides by zero.
            var deltaIs = 1000 * lambdaIs * ((tR - tN) /
                                  (alphaV * (tV - tR))
                                  - 1 / alphaN);
            // 4 goes up to 5 in the condition list.
            return IsolationRoundSpecial(deltaIs, "condition");
        }

        public double FAirConditioningRectangularDuctOutdoorsCondensateInsideReverse(double deltaIs, double tN,
            double tV, double alphaV,
            double lambdaIs, double alphaN)
        {
            // x is the layer and outer resistance times alphaV, e.g. (4/40 + 0.1)·10 = 2 for the
            // example above.
            var x = (deltaIs / (1000 * lambdaIs) + 1 / alphaN) * alphaV;
            // Inverts the forward form: (2·10 + 25)/3 = 15, the forward tR.
            var tR = ((x * tV) + tN) / (1 + x);
            // The same exponential fit is evaluated at tR and at tV.
            var pnp = Math.Exp((16.57 * tR - 115.72) / (233.77 + 0.997 * tR));
            var pv = Math.Exp((16.57 * tV - 115.72) / (233.77 + 0.997 * tV));
            // 100 times their ratio, to two places.
            var xv = Math.Round(100 * pnp / pv, 2);
            return xv;
        }

        #endregion

        #region Формулы для расчет на тепловую эффективность изоляции цилиндрического воздуховода на внутреннюю конденсацию

        public double FAirConditioningCylindricalDuctOutdoorsCondensateInside(double tR, double tN, double tV,
            double alphaV, double dTR, double lambdaIs, double alphaN,
            double omega, double cN, double omegaV)
        {
            var deltaIsVal = 0.0;
            // testVal is the ratio the forward relation needs; tV equal to tR divides by zero.
            var testVal = (tR - tN) / (tV - tR);

            var wallResistance = 0.0033879929529746573;
            // Scans in 0.01 mm steps for the first ratio within 0.003 of the target or above it;
            // 0 if none is found.
            for (var i = 0.1; i <= 322; i += 0.01)
            {
                // Insulation-layer term for this step.
                var r1 = 1 / (6.28 * lambdaIs) * Math.Log((dTR + 2 * i) / dTR);
                // r2 uses the diameter dTR + 2·i without the /1000 used in r1's neighbours.
                var r2 = 1 / (6.28 * alphaN * (dTR + 2 * i));
                // r5 is alphaV·3.14·dTR in metres times the summed terms.
                var r5 = 3.14 * alphaV * (dTR / 1000) * (r1 + wallResistance - r2);

                if (Math.Round(testVal, 3) - Math.Round(r5, 3) < 0.003)
                {
                    deltaIsVal = i;
                    break;
                }
            }

            // Rounded to two places and taken up to the condition list.
            return IsolationRoundSpecial(Math.Round(deltaIsVal, 2), "condition");
        }

        public double FAirConditioningCylindricalDuctOutdoorsCondensateInsideReverse(double deltaIs, double tN,
            double tV, double alphaV,
            double dN, double lambdaIs, double alphaN)
        {
            // x is alphaV·3.14 times the diameter in metres.
            var x = alphaV * 3.14 * (dN / 1000);
            var r2 = 1 / (6.28 * lambdaIs) * Math.Log((dN + 2 * deltaIs) / dN);
            var r3 = 0.0035073935856786104 * Math.Log(dN / (dN - 1));
            var r4 = 1 / (6.28 * alphaN * (dN + 2 * deltaIs));
            // r5 is x times layer plus wall minus r4.
            var r5 = x * (r2 + r3 - r4);
            // tR is the weighted mean (r5·tV + tN)/(1 + r5).
            var tR = ((r5 * tV) + tN) / (1 + r5);
            // The same exponential fit at tR and at tV, returned as 100 times their ratio.
            var pnp = Math.Exp((16.57 * tR - 115.72) / (233.77 + 0.997 * tR));
            var pv = Math.Exp((16.57 * tV - 115.72) / (233.77 + 0.997 * tV));
            var xv = Math.Round(100 * pnp / pv, 2);
            return xv;
        }

        #endregion

        #endregion

        #region Формулы 4.4.4 Расчет изоляции на трубопроводахтехнологического комплекса

        public double FTechnologyPipelineIndoorHotHeatFlow(double tV, double tN, double k, double alphaN
            , double dN, double lambdaIs, double deltaSt, double lambdaSt, double qL)
        {
            // Heat-flux scan from 0.1 with the wall included.
            var dictVal = new Dictionary<double, double>();
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, i,
                    lambdaIs, 1000, deltaSt, lambdaSt));
            }

            double returnVal = Math.Round(
                dictVal.OrderByDescending(r => r.Value - qL).Where(r => r.Value <= qL).FirstOrDefault().Key, 2);
            // technologyPipeHot uses the same bands as heatingPipe, so 10.5 gives 9.
            return IsolationRound(returnVal, "technologyPipeHot");
        }

        public double FTechnologyPipelineIndoorHotHeatFlowReverse(double deltaIs, double tV, double tN, double k,
            double alphaN,
            double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            // Single F1C evaluation at deltaIs.
            var qL = MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, deltaIs, lambdaIs,
                1000, deltaSt,
                lambdaSt);
            return IntermediateFormulas.CheckValue(Math.Round(qL, 2));
        }

        /// <summary>
        /// Температура на поверхности тепловой изоляции внутри помещения
        /// </summary>
        /// <param name="tV"></param>
        /// <param name="tP"></param>
        /// <param name="tN"></param>
        /// <param name="dN"></param>
        /// <param name="alphaN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="lambdaSt"></param>
        /// <param name="deltaSt"></param>
        /// <returns></returns>
        public double FTechnologyPipelineIndoorHotterSurfaceTemperature(double tV, double tP, double tN, double dN
            , double alphaN, double lambdaIs, double lambdaSt, double deltaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // F2C for the requested tP at each thickness.
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F2CSurfaceTemperatureForCylindricalSurface(tV, tP, tN, dN, alphaN,
                    lambdaIs, lambdaSt, deltaSt, i));
            }

            // Thickness with the lowest F2C value.
            var returnVal = Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            // IsolationRoundSpecial skips the bands that technologyPipeHot has in IsolationRound.
            return IsolationRoundSpecial(returnVal, "technologyPipeHot");
        }

        public double FTechnologyPipelineIndoorHotterSurfaceTemperatureReverse(double deltaIs, double tV, double tN,
            double dN, double alphaN,
            double lambdaIs, double lambdaSt, double deltaSt)
        {
            Dictionary<double, double> dictVal = new Dictionary<double, double>();

            // Candidate surface temperatures from the lower to the higher of tV and tN.
            var min = Math.Min(tV, tN);
            var max = Math.Max(tV, tN);

            for (var i = min; i <= max; i += 0.1)
            {
                dictVal.Add(i,
                    MainFormulas.F2CSurfaceTemperatureForCylindricalSurface(tV, i, tN, dN, alphaN, lambdaIs, lambdaSt,
                        deltaSt, deltaIs));
            }

            var returnVal = Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            return returnVal;
        }

        /// <summary>
        /// Изменение температуры вещества технологического трубопровода
        /// </summary>
        /// <param name="k"></param>
        /// <param name="l"></param>
        /// <param name="tVPrime"></param>
        /// <param name="tVDoublePrime"></param>
        /// <param name="tN"></param>
        /// <param name="gM"></param>
        /// <param name="cP"></param>
        /// <param name="alphaN"></param>
        /// <param name="dN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="deltaSt"></param>
        /// <param name="lambdaSt"></param>
        /// <returns></returns>
        public double FTechnologyPipelineIndoorHotterTemperatureChange(double k, double l, double tVPrime,
            double tVDoublePrime, double tN, double gM
            , double cP, double alphaN, double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Same formula choice as the other pipe temperature-change methods.
            var useLogFormula = (tVPrime - tN) / (tVDoublePrime - tN) >= 2;
            for (var i = 0.1; i <= 322; i += 0.1)
            {
                if (useLogFormula)
                {
                    dictVal.Add(i, MainFormulas.F4C1SubstanceTemperatureChangeForPipeline1(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
                else
                {
                    dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
            }

            var deltaIsVal = Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            // Banded technologyPipeHot rounding.
            return IsolationRound(deltaIsVal, "technologyPipeHot");
        }

        public double FTechnologyPipelineIndoorHotterTemperatureChangeReverse(double deltaIs, double k, double l,
            double tVPrime,
            double tN, double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt,
            double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Candidates walk from tVPrime toward tN.
            var step = tN < tVPrime ? -0.1 : 0.1;
            for (var i = tVPrime; (step < 0 && i >= tN) || (step > 0 && i <= tN); i += step)
            {
                dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, i, tN,
                    gM, cP,
                    alphaN, dN, lambdaIs, deltaSt, lambdaSt, deltaIs, 1000));
            }

            // Temperature of the entry with the lowest F4C2 value.
            var returnVal = Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            return returnVal;
        }

        public double FTechnologyPipelineIndoorColdHeatFlow(double tV, double tN, double k, double alphaN
            , double dN, double lambdaIs, double deltaSt, double lambdaSt, double qL)
        {
            // Heat-flux scan from 0.1.
            var dictVal = new Dictionary<double, double>();
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, i,
                    lambdaIs, 1000, deltaSt, lambdaSt));
            }

            double returnVal = Math.Round(
                dictVal.OrderByDescending(r => r.Value - qL).Where(r => r.Value <= qL).FirstOrDefault().Key, 2);
            // technologyPipeCold has no bands and rounds up.
            return IsolationRound(returnVal, "technologyPipeCold");
        }

        public double FTechnologyPipelineIndoorColdHeatFlowReverse(double deltaIs, double tV, double tN, double k,
            double alphaN,
            double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            // Single F1C evaluation at deltaIs.
            var qL = MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, deltaIs, lambdaIs,
                1000, deltaSt,
                lambdaSt);
            return IntermediateFormulas.CheckValue(Math.Round(qL, 2));
        }

        /// <summary>
        /// Температура транспортируемой жидкости от возможности выпадения конденсата на наружной поверхности изоляционной конструкции
        /// </summary>
        /// <param name="dN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="alphaN"></param>
        /// <param name="tN"></param>
        /// <param name="tV"></param>
        /// <param name="tR"></param>
        /// <returns></returns>
        public double FTechnologyPipelineIndoorColdCondensateOutside(double dN, double lambdaIs, double alphaN,
            double tN, double tV,
            double tR)
        {
            var dictVal = new Dictionary<double, double>();
            // F1KC for each thickness.
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F1KCCondensationPreventionForCylindricalSurface(i, dN, lambdaIs,
                    alphaN, tN, tV));
            }

            // Smallest value at or above tR; none makes First throw InvalidOperationException.
            var returnVal = Math.Round(dictVal.OrderBy(r => r.Value).First(r => r.Value >= tR).Key, 2);
            // technologyPipeCold rounds up to the pipe list.
            return IsolationRound(returnVal, "technologyPipeCold");
        }

        public double FTechnologyPipelineIndoorColdCondensateOutsideReverse(double deltaIs, double dN, double lambdaIs,
            double alphaN,
            double tN, double tV, double tR)
        {
            var tR1 = MainFormulas.F1KCCondensationPreventionForCylindricalSurface(deltaIs, dN, lambdaIs,
                alphaN, tN, tV);

            // F14 at tN shared by all steps.
            var pnp = IntermediateFormulas.F14PartialPressureOfSaturatedSteam(tN);
            var dictVal = new Dictionary<double, double>();
            for (double i = 0; i < 100; i++)
            {
                var p2 = IntermediateFormulas.F15PartialPressureOfSteam(i, pnp);
                var tRReverse = IntermediateFormulas.F16DewPointTemperature(p2);
                dictVal.Add(i, tRReverse);
            }

            var returnVal = Math.Round(
                dictVal.OrderBy(r => r.Value).First(r => r.Value >= tR1).Key, 2);
            return returnVal;
        }

        public double FTechnologyPipelineIndoorColdTemperatureChange(double k, double l, double tVPrime,
            double tVDoublePrime, double tN, double gM
            , double cP, double alphaN, double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            // Stays 0 when no thickness below 200 passes the test.
            var deltaIs = 0.0;

            // r8 is 3.6·k·l times the mean excess over tN.
            var r8 = 3.6 * k * l * ((tVPrime + tVDoublePrime) / 2 - tN);
            var r9 = gM * cP * (tVPrime - tVDoublePrime);
            // r7 is the total resistance the drop allows; equal inlet and outlet make r9 zero.
            var r7 = r8 / r9;

            // Inner and wall terms are fixed across the scan.
            var r5 = 1 / (3140 * ((dN - 2 * deltaSt) / 1000));
            var r6 = 1 / (6.28 * lambdaSt) * Math.Log(dN / (dN - 2 * deltaSt));

            for (var i = 0.0; i < 200; i += 0.1)
            {
                var r3 = dN + 2 * i;
                // Outer plus layer term for this step.
                var r4 = 1 / (alphaN * 3.14 * ((r3) / 1000)) +
                         1 / (6.28 * lambdaIs) * Math.Log((r3) / (dN));
                // r2 adds the fixed inner and wall terms.
                var r2 = r4 + r5 + r6;

                // First thickness within 0.003 of r7 or above it, on values rounded to three
                // places; 0 if no thickness below 200 mm gets there.
                if (Math.Round(r7, 3) - Math.Round(r2, 3) < 0.003)
                {
                    deltaIs = i;
                    break;
                }
            }

            // Rounded to two places and up to the cold pipe list.
            return IsolationRound(Math.Round(deltaIs, 2), "technologyPipeCold");
        }

        public double FTechnologyPipelineIndoorColdTemperatureChangeReverse(double deltaIs, double k, double l,
            double tVPrime,
            double tN, double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt,
            double lambdaSt)
        {
            // dN 0 with thickness 0 returns tN without scanning.
            if (dN == 0 && deltaIs == 0)
            {
                return tN;
            }

            var dictVal = new Dictionary<double, double>();
            // Otherwise candidates walk from tVPrime toward tN.
            var step = tN < tVPrime ? -0.1 : 0.1;
            for (var i = tVPrime; (step < 0 && i >= tN) || (step > 0 && i <= tN); i += step)
            {
                dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, i, tN,
                    gM, cP,
                    alphaN, dN, lambdaIs, deltaSt, lambdaSt, deltaIs, 1000));
            }

            return Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
        }

        public double FTechnologyPipelineOutdoorsHeatFlow(double tV, double tN, double k, double alphaN
            , double dN, double lambdaIs, double deltaSt, double lambdaSt, double qL)
        {
            var dictVal = new Dictionary<double, double>();
            // Heat-flux scan from 0.1.
            for (double i = 0.1; i <= 322; i += 0.1)
            {
                dictVal.Add(i, MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, i,
                    lambdaIs, 1000, deltaSt, lambdaSt));
            }

            double returnVal = Math.Round(
                dictVal.OrderByDescending(r => r.Value - qL).Where(r => r.Value <= qL).FirstOrDefault().Key, 2);
            // technologyPipeOutdoor uses the heatingPipe bands.
            return IsolationRound(returnVal, "technologyPipeOutdoor");
        }

        public double FTechnologyPipelineOutdoorsHeatFlowReverse(double deltaIs, double tV, double tN, double k,
            double alphaN,
            double dN, double lambdaIs, double deltaSt, double lambdaSt)
        {
            // Single F1C evaluation.
            var qL = MainFormulas.F1CLinearHeatFlowDensityForCylindricalSurface(tV, tN, k, alphaN, dN, deltaIs, lambdaIs,
                1000, deltaSt,
                lambdaSt);
            return IntermediateFormulas.CheckValue(Math.Round(qL, 2));
        }

        public double FTechnologyPipelineOutdoorsTemperatureChange(double k, double l, double tVPrime,
            double tVDoublePrime,
            double tN, double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt,
            double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Same formula choice as the other temperature-change scans.
            var useLogFormula = (tVPrime - tN) / (tVDoublePrime - tN) >= 2;
            for (var i = 0.1; i <= 322; i += 0.1)
            {
                if (useLogFormula)
                {
                    dictVal.Add(i, MainFormulas.F4C1SubstanceTemperatureChangeForPipeline1(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
                else
                {
                    dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, tVDoublePrime,
                        tN,
                        gM, cP,
                        alphaN, dN, lambdaIs, deltaSt, lambdaSt, i, 1000));
                }
            }

            var returnVal = Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
            // Banded technologyPipeOutdoor rounding.
            return IsolationRound(returnVal, "technologyPipeOutdoor");
        }

        public double FTechnologyPipelineOutdoorsTemperatureChangeReverse(double deltaIs, double k, double l,
            double tVPrime,
            double tN, double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt,
            double lambdaSt)
        {
            var dictVal = new Dictionary<double, double>();
            // Candidates walk toward tN.
            var step = tN < tVPrime ? -0.1 : 0.1;
            for (var i = tVPrime; (step < 0 && i >= tN) || (step > 0 && i <= tN); i += step)
            {
                dictVal.Add(i, MainFormulas.F4C2SubstanceTemperatureChangeForPipeline2(k, l, tVPrime, i, tN,
                    gM, cP,
                    alphaN, dN, lambdaIs, deltaSt, lambdaSt, deltaIs, 1000));
            }

            return Math.Round(dictVal.OrderBy(r => r.Value).First().Key, 2);
        }

        /// <summary>
        /// Расчет на трубопроводах при наружной изоляции на замерзании
        /// </summary>
        /// <param name="z"></param>
        /// <param name="k"></param>
        /// <param name="tV"></param>
        /// <param name="tZ"></param>
        /// <param name="rhoV"></param>
        /// <param name="cP"></param>
        /// <param name="tN"></param>
        /// <param name="kZ"></param>
        /// <param name="rV"></param>
        /// <param name="alphaN"></param>
        /// <param name="dN"></param>
        /// <param name="lambdaIs"></param>
        /// <param name="deltaSt"></param>
        /// <param name="lambdaSt"></param>
        /// <param name="omega"></param>
        /// <param name="cN"></param>
        /// <returns></returns>
        public double FTechnologyPipeOutdoorsFrostProtection(double z, double k, double tV, double tZ, double rhoV,
            double cP, double tN, double kZ, double rV, double alphaN,
            double dN, double lambdaIs, double deltaSt, double lambdaSt, double omega, double cN)
        {
            double deltaIs;

            // v depends only on dN and deltaSt.
            var v = IntermediateFormulas.F22SubstanceVolumeForPipeline(dN, deltaSt);

            // From 1 in 0.1 steps up to 322.
            for (deltaIs = 1;
                deltaIs <= 322;
                deltaIs += 0.1)
            {
                // kZ is passed as given, as in the water frost method; alphaN is the passed
                // argument here.
                if (MainFormulas.F20TimeStorageMaterialInTheTank(tV, tZ, v, rhoV, cP, tN, kZ, rV, alphaN, dN, deltaIs,
                        lambdaIs, deltaSt, k) > z)
                {
                    break;
                }
            }

            // Rounded to two places; a failed scan ends just above 322 and becomes 322.
            return IsolationRound(Math.Round(deltaIs, 2), "technologyPipeOutdoor");
        }

        public double FTechnologyPipeOutdoorsFrostProtectionReverse(double deltaIs, double k, double tV, double tZ,
            double rhoV, double cP, double tN, double kZ, double rV, double alphaN, double dN, double lambdaIs,
            double deltaSt, double lambdaSt, double omega, double cN)
        {
            var dictVal = new Dictionary<double, double>();

            // Same v as the forward method.
            var v = IntermediateFormulas.F22SubstanceVolumeForPipeline(dN, deltaSt);

            // alphaN is replaced by F8 at omega and dN plus F10, so the reverse may use a
            // different coefficient than the forward call.
            var alphaVIs = IntermediateFormulas.F8CylindricalSurfaceHeatEmissionByConvectionOutdoor(omega, dN);
            // The radiation part is added to the convection part.
            var alphaLSt = IntermediateFormulas.F10CoatingHeatEmissionByRadiation(tV, tN, cN);

            alphaN = alphaVIs + alphaLSt;

            // The F20 result for the given thickness, to two places.
            return Math.Round(MainFormulas.F20TimeStorageMaterialInTheTank(tV, tZ, v, rhoV, cP, tN, kZ, rV, alphaN,
                dN, deltaIs, lambdaIs, deltaSt, k), 2);
        }

        #endregion

        #region Формулы 4.4.5 Расчет относительной теплоэффективности труб

        public double FTechnologyCapacityIndoorsHotHeatFlow(double lambdaIs, double tV, double tN, double K, double qL,
            double alphaN)
        {
            // Same flat closed form as FHeatingCapacityIndoorsHeatFlow.
            var deltaIs = 1000 * lambdaIs * ((tV - tN) * K / qL - 1 / alphaN);
            // Rounded to one place before snapping, e.g. 35.96 becomes 36.0 and then 40.
            return IsolationRound(Math.Round(deltaIs, 1), "capacity");
        }

        public double FTechnologyCapacityIndoorsHotHeatFlowReverse(double tV, double tN, double K, double deltaIs,
            double lambdaIs, double alphaN)
        {
            // Inverse of the flat form, to one place.
            return Math.Round((tV - tN) * K / (deltaIs / (1000 * lambdaIs) + 1 / alphaN), 1);
        }

        public double FTechnologyCapacityIndoorsHotterSurfaceTemperature(double tV, double tP, double tN,
            double alphaN,
            double lambdaIs)
        {
            // Same closed form as the heating capacity surface-temperature method.
            var deltaIs = 1000 * (lambdaIs / alphaN) * ((tV - tP) / (tP - tN));
            return IsolationRound(Math.Round(deltaIs, 1), "capacity");
        }

        public double FTechnologyCapacityIndoorsHotterSurfaceTemperatureReverse(double deltaIs, double tV, double tN,
            double dN, double alphaN,
            double lambdaIs, double lambdaSt, double deltaSt)
        {
            // a is deltaIs over 1000·lambdaIs/alphaN.
            var a = deltaIs / (1000 * (lambdaIs / alphaN));
            // Weighted mean of tV and tN with weight a on tN.
            var t = (tV + a * tN) / (a + 1);
            return Math.Round(t, 2);
        }

        /// <summary>
        /// Изменение температуры вещества в трубопроводе
        /// </summary>
        /// <param name="lambdaIs"></param>
        /// <param name="tVPrime"></param>
        /// <param name="tVDoublePrime"></param>
        /// <param name="tN"></param>
        /// <param name="rhoV"></param>
        /// <param name="cP"></param>
        /// <param name="alphaN"></param>
        /// <param name="z"></param>
        /// <param name="k"></param>
        /// <param name="h"></param>
        /// <param name="dN"></param>
        /// <param name="cN"></param>
        /// <returns></returns>
        public double FTechnologyCapacityIndoorsHotterTemperatureChange(double lambdaIs, double tVPrime,
            double tVDoublePrime, double tN, double rhoV
            , double cP, double alphaN, double z, double k, double h, double dN, double cN)
        {
            // Area in m² via 10⁻⁶; dN 1000 and h 2000 give 7.85.
            var surfaceArea = 3.14 * h * dN / 1000000 + 3.14 * Math.Pow(dN, 2) / 2 / 1000000;
            // Volume in m³ via 10⁻⁹; the same sizes give 3.14·2000·10⁶/4/10⁹ = 1.57.
            var substanceVolume = 3.14 * h * Math.Pow(dN, 2) / 4 / Math.Pow(10, 9);
            // r18 is 3.6·z·area·k times the mean excess over tN.
            var r18 = 3.6 * z * surfaceArea * k * ((tVPrime + tVDoublePrime) / 2 - tN);
            // r13 is volume·rhoV·cP times the drop.
            var r13 = substanceVolume * rhoV * cP * (tVPrime - tVDoublePrime);
            var r11 = r18 / r13;
            var r10 = 1 / alphaN - 0;
            // r9 is the layer's share after 1/alphaN; no Math.Abs here, so a negative share gives
            // a negative thickness.
            var r9 = r11 - r10;

            // Converted to millimetres by 1000·lambdaIs.
            var r8 = 1000 * lambdaIs * r9;

            // Rounded to one place, then to the capacity list.
            return IsolationRound(Math.Round(r8, 1), "capacity");
        }

        public double FTechnologyCapacityIndoorsHotterTemperatureChangeReverse(double deltaIs, double lambdaIs,
            double tVPrime, double tN, double rhoV
            , double cP, double alphaN, double z, double k, double h, double dN, double cN)
        {
            var surfaceArea = 3.14 * h * dN / 1000000 + 3.14 * Math.Pow(dN, 2) / 2 / 1000000;
            var substanceVolume = 3.14 * h * Math.Pow(dN, 2) / 4 / Math.Pow(10, 9);
            // r11 is x of the outlet formula.
            var r11 = (deltaIs / (1000 * lambdaIs) + 1 / alphaN) / ((3.6 * z * surfaceArea * k) / (substanceVolume * rhoV * cP));


            // Same outlet solution written as (2·r11·t' − t' + 2·tN)/(2·r11 + 1).
            var t = (2 * r11 * tVPrime - tVPrime + 2 * tN) / (2 * r11 + 1);

            // At or below tN the result is held at tN.
            if (t <= tN)
            {
                t = tN;
            }

            return Math.Round(t, 1);
        }

        public double FTechnologyCapacityInTheRoomColdHeatFlow(double lambdaIs, double tV, double tN, double K,
            double qL,
            double alphaN)
        {
            // Same flat closed form as the hot variant.
            var deltaIs = 1000 * lambdaIs * ((tV - tN) * K / qL - 1 / alphaN);

            return IsolationRound(Math.Round(deltaIs, 1), "capacity");
        }

        public double FTechnologyCapacityInTheRoomColdHeatFlowReverse(double lambdaIs, double tV, double tN, double K,
            double deltaIs,
            double alphaN)
        {
            // Inverse rounded to two places, where the hot variant uses one.
            return Math.Round((tV - tN) * K / (deltaIs / (1000 * lambdaIs) + 1 / alphaN), 2);
        }

        public double FTechnologyCapacityInTheRoomIsColdCondensationOnTheOutside(double lambdaIs, double tV, double tN,
            double tR, double alphaN)
        {
            // δ = 1000·(lambdaIs/alphaN)·(tR − tV)/(tN − tR); e.g. 0.04, 10, tV 5, tN 25, tR 15
            // gives 4 mm.
            var deltaIs = 1000 * (lambdaIs / alphaN) * ((tR - tV) / (tN - tR));

            return IsolationRound(Math.Round(deltaIs, 1), "capacity");
        }

        public double FTechnologyCapacityInTheRoomIsColdCondensationOnTheOutsideReverse(double lambdaIs, double tV,
            double tN, double deltaIs, double alphaN)
        {
            // tR from FDewPointTemperatureFromKnown for the given thickness.
            var tR = IntermediateFormulas.FDewPointTemperatureFromKnown(lambdaIs, tN, tV, deltaIs, alphaN);

            // Saturation pressure at tR from the same fit as at tN.
            var pTR = IntermediateFormulas.F14PartialPressureOfSaturatedSteam(tR);

            var pn = IntermediateFormulas.F14PartialPressureOfSaturatedSteam(tN);

            // 100 times the ratio of the two pressures, to four places.
            var pnn = Math.Round(100 * pTR / pn, 4);

            return pnn;
        }

        /// <summary>
        /// Изменение температуры вещества в трубопроводе (оборотное водоснабжение)
        /// </summary>
        /// <param name="lambdaIs"></param>
        /// <param name="tVPrime"></param>
        /// <param name="tVDoublePrime"></param>
        /// <param name="tN"></param>
        /// <param name="rhoV"></param>
        /// <param name="cP"></param>
        /// <param name="alphaN"></param>
        /// <param name="z"></param>
        /// <param name="k"></param>
        /// <param name="h"></param>
        /// <param name="dN"></param>
        /// <param name="cN"></param>
        /// <returns></returns>
        public double FTechnologyCapacityIndoorsColdTemperatureChange(double lambdaIs, double tVPrime,
            double tVDoublePrime, double tN, double rhoV,
            double cP, double alphaN, double z, double k, double h, double dN, double cN)
        {
            // Same area and volume as the hot variant.
            var surfaceArea = 3.14 * h * dN / 1000000 + 3.14 * Math.Pow(dN, 2) / 2 / 1000000;
            var substanceVolume = 3.14 * h * Math.Pow(dN, 2) / 4 / Math.Pow(10, 9);
            var r18 = 3.6 * z * surfaceArea * k * ((tVPrime + tVDoublePrime) / 2 - tN);
            var r13 = substanceVolume * rhoV * cP * (tVPrime - tVDoublePrime);
            var r11 = r18 / r13;
            var r10 = 1 / alphaN - 0;
            var r9 = r11 - r10;

            var r8 = 1000 * lambdaIs * r9;

            // Rounded to one place before the capacity rounding.
            return IsolationRound(Math.Round(r8, 1), "capacity");
        }

        public double FTechnologyCapacityIndoorsColdTemperatureChangeReverse(double deltaIs, double lambdaIs,
            double tVPrime, double tN, double rhoV,
            double cP, double alphaN, double z, double k, double h, double dN, double cN)
        {
            var surfaceArea = 3.14 * h * dN / 1000000 + 3.14 * Math.Pow(dN, 2) / 2 / 1000000;
            var substanceVolume = 3.14 * h * Math.Pow(dN, 2) / 4 / Math.Pow(10, 9);
            // r11 is x of the outlet formula, as in the hot reverse.
            var r11 = (deltaIs / (1000 * lambdaIs) + 1 / alphaN) / ((3.6 * z * surfaceArea * k) / (substanceVolume * rhoV * cP));

            // Held at tN above.
            var t = (2 * r11 * tVPrime - tVPrime + 2 * tN) / (2 * r11 + 1);

            // Unlike the hot reverse, results above tN are the ones held.
            if (t > tN)
            {
                t = tN;
            }

            return Math.Round(t, 2);
        }

        public double FTechnologyCapacityOutdoorHeatFlow(double lambdaIs, double tV, double tN, double K, double qL,
            double alphaN, double dN)
        {
            var deltaIs = 0.0;

            // Scans 0 to 200 for the first thickness whose flow is at or below qL.
            for (var i = 0.0; i < 200; i += 0.1)
            {
                // Two-term flow; at i 0 the log term is zero.
                var test = (tV - tN) * K / (1 / (alphaN * 3.14 * ((dN + 2 * i) / 1000)) +
                                            1 / (6.28 * lambdaIs) *
                                            Math.Log((dN + 2 * i) / dN));

                // If thickness 0 already qualifies, 0 is returned, the same as when none does.
                if (test - qL <= 0)
                {
                    deltaIs = i;
                    break;
                }
            }

            // Rounded to two places and up to the capacity list.
            return IsolationRound(Math.Round(deltaIs, 2), "capacity");
        }

        public double FTechnologyCapacityOutdoorHeatFlowReverse(double lambdaIs, double tV, double tN, double K,
            double alphaN, double dN,
            double deltaIs)
        {
            // Same two-term flow at the given thickness.
            var qL = (tV - tN) * K / (1 / (alphaN * 3.14 * ((dN + 2 * deltaIs) / 1000)) +
                                      1 / (6.28 * lambdaIs) *
                                      Math.Log(((dN + 2 * deltaIs) / dN)));
            // Rounded to three places.
            return Math.Round(qL, 3);
        }

        /// <summary>
        /// Изменение температуры вещества в трубопроводе
        /// </summary>
        /// <param name="lambdaIs"></param>
        /// <param name="tVPrime"></param>
        /// <param name="tVDoublePrime"></param>
        /// <param name="tN"></param>
        /// <param name="rhoV"></param>
        /// <param name="cP"></param>
        /// <param name="alphaN"></param>
        /// <param name="z"></param>
        /// <param name="k"></param>
        /// <param name="h"></param>
        /// <param name="dN"></param>
        /// <param name="cN"></param>
        /// <param name="omega"></param>
        /// <returns></returns>
        public double FTechnologyCapacityOutdoorsTemperatureChange(double lambdaIs, double tVPrime,
            double tVDoublePrime, double tN, double rhoV, double cP,
            double alphaN, double z, double k, double h, double dN, double cN, double omega)
        {
            // Same area and volume in m² and m³ as the indoor technology methods.
            var surfaceArea = 3.14 * h * dN / 1000000 + 3.14 * Math.Pow(dN, 2) / 2 / 1000000;
            var substanceVolume = 3.14 * h * Math.Pow(dN, 2) / 4 / Math.Pow(10, 9);
            var r18 = 3.6 * z * surfaceArea * k * ((tVPrime + tVDoublePrime) / 2 - tN);
            var r13 = substanceVolume * rhoV * cP * (tVPrime - tVDoublePrime);
            var r11 = r18 / r13;
            var r10 = 1 / alphaN - 0;
            var r9 = r11 - r10;

            var r8 = 1000 * lambdaIs * r9;

            return IsolationRound(Math.Round(r8, 1), "capacity");
        }

        public double FTechnologyCapacityOutdoorsTemperatureChangeReverse(double deltaIs, double lambdaIs,
            double tVPrime, double tN, double rhoV,
            double cP, double alphaN, double z, double k, double h, double dN, double cN)
        {
            // Same cylinder geometry for the reverse.
            var surfaceArea = 3.14 * h * dN / 1000000 + 3.14 * Math.Pow(dN, 2) / 2 / 1000000;
            var substanceVolume = 3.14 * h * Math.Pow(dN, 2) / 4 / Math.Pow(10, 9);
            var r11 = (deltaIs / (1000 * lambdaIs) + 1 / alphaN) / ((3.6 * z * surfaceArea * k) / (substanceVolume * rhoV * cP));

            // Same outlet solution as the other capacity reverses.
            var t = (2 * r11 * tVPrime - tVPrime + 2 * tN) / (2 * r11 + 1);

            // Below tN the result is raised to tN.
            if (t < tN)
            {
                t = tN;
            }

            return Math.Round(t, 2);
        }

        #endregion

        #region Методы для графиков

        /// <summary>
        /// Cost side for each whole thickness 1 to 322: (F39 + F40)·totalCost, priced as in
        /// F0CDefault but with the 25 and 50 bands for every tV and dN.
        /// </summary>
        public Dictionary<double, double> GetKeyPairForFirstGraphPipeline(double bV, double dN, double bKl, double bL,
            double bOch, double bPokr,
            double kTr, double zP, double tN, double coatingId)
        {
            var coatingIdNotNegative = coatingId >= 0;

            var dictVal = new Dictionary<double, double>();

            var investmentRecoveryTime = IntermediateFormulas.F39InsulationCostPerYear(0.1, 20);
            var investmentsEfficiency = IntermediateFormulas.F40InvestmentsEfficiency(8);

            // Declared outside the loop but set on every pass.
            var installationFactor = 0.0;
            for (var deltaIsTest = 1; deltaIsTest <= 322; deltaIsTest++)
            {
                // Bands at 25 and 50, with no dependence on dN.
                if (deltaIsTest <= 25)
                {
                    installationFactor = coatingIdNotNegative ? 2 : 1;
                }
                else if (deltaIsTest <= 50)
                {
                    installationFactor = coatingIdNotNegative ? 3 : 2;
                }
                else
                {
                    installationFactor = coatingIdNotNegative ? 4 : 3;
                }

                // Glue volume feeds both glue cost and cleaner volume.
                var glueVolume = IntermediateFormulas.F31InsulationGlueVolume(deltaIsTest, dN, 1);
                var insulationCost = IntermediateFormulas.F46InsulationCost(bV,
                    IntermediateFormulas.F41PipeInsulationMaterialVolume(
                        dN,
                        deltaIsTest));
                var glueCost = IntermediateFormulas.F47GlueCost(bKl, glueVolume);
                var tapeLength = IntermediateFormulas.F33InsulationTapeLength(dN, deltaIsTest, 1);
                var tapeCost = IntermediateFormulas.F48TapeCost(bL, tapeLength);
                var cleanerVolume = IntermediateFormulas.F35CleanerVolume(glueVolume, -1, -1);
                var cleanerCost = IntermediateFormulas.F49CleanerCost(bOch, cleanerVolume);
                var coatingArea = IntermediateFormulas.F36CoatingAreaForPipeInsulation(dN, deltaIsTest, 1);
                var coatingCost = IntermediateFormulas.F50CoatingCost(bPokr, coatingArea);
                var constructionCost = IntermediateFormulas.F45ConstructionCost(insulationCost, glueCost, tapeCost, cleanerCost, coatingCost);
                var transportationCost = IntermediateFormulas.F51TransportationCost(kTr / 100, constructionCost);
                var installationCost = IntermediateFormulas.F52InstallationCost(installationFactor, 3.77, 1.56 * zP);
                var totalCost = IntermediateFormulas.F44TotalCost(constructionCost, transportationCost, installationCost);

                // Sum of the two factors times total cost per thickness.
                dictVal.Add(deltaIsTest,
                    (investmentRecoveryTime + investmentsEfficiency) * totalCost);
            }

            // 322 entries keyed by whole thickness.
            return dictVal;
        }

        public Dictionary<double, double> GetKeyPairForTwoGraphPipeline(double dN, double tV, double tN, double k,
            double alphaN, double lambdaIs, double lambdaSt, double deltaSt, double z, double coatingId, double bE)
        {
            // Inner term with 1000·Math.PI on the bore in metres.
            var r4 = 1 / (1000 * Math.PI * ((dN - 2 * deltaSt) / 1000));
            // Wall term with 2·Math.PI; Math.Log with base Math.E is the natural log.
            var r5 = 1 / (2 * Math.PI *
                          lambdaSt) *
                     Math.Log(dN / (dN - 2 * deltaSt), Math.E);


            // Any lambdaSt other than −1 replaces it with the 6.28 form.
            if (lambdaSt != -1)
            {
                r5 = 1 / (6.28 * lambdaSt) * Math.Log(dN / (dN - 2 * deltaSt));
            }

            // Temperature difference times k.
            var r8 = (tV - tN) * k;

            var dictOutput = new Dictionary<double, double>();

            // Constant scale 3.6·bE·z·10⁻⁶/4.184 applied to every flow.
            var r1 = 3.6 * bE * z * Math.Pow(10, -6) / 4.184;

            for (var i = 1; i <= 322; i++)
            {
                // Outer term with Math.PI, where the other closed forms here use 3.14.
                var r6 = 1 / (alphaN * Math.PI * ((dN + 2 * i) / 1000));
                // Layer term with 2·Math.PI.
                var r7 = 1 / (2 * Math.PI * lambdaIs) * Math.Log((dN + 2 * i) / dN, Math.E);
                // Flow through the four terms for thickness i.
                var q = r8 / (r6 + r7 + r4 + r5);
                var x = r1 * q;

                // Scaled flow keyed by whole thickness.
                dictOutput.Add(i, x);
            }

            return dictOutput;
        }

        public Dictionary<double, double> GetKeyPairForFirstGraphCapacity(double bV, double dN, double h, double bKl,
            double bL, double bOch, double bPokr,
            double kTr, double zP, double tN, double coatingId)
        {
            var coatingIdNotNegative = coatingId >= 0;

            var dictVal = new Dictionary<double, double>();

            var investmentRecoveryTime = IntermediateFormulas.F39InsulationCostPerYear(0.1, 20);
            var investmentsEfficiency = IntermediateFormulas.F40InvestmentsEfficiency(8);

            // Area in m² via 10⁻⁶.
            var surfaceArea = (3.14 * dN * h * Math.Pow(10, -6) + 3.14 * Math.Pow(dN, 2) / 2 * Math.Pow(10, -6));
            var zpPlusH = 1.56 * zP;

            // insulationArea feeds only the glue volume.
            var insulationArea = 1.1 * surfaceArea;

            var installationFactor = 0.0;

            // Whole thicknesses 1 to 322 with the capacity bands.
            for (var deltaIsTest = 1; deltaIsTest <= 322; deltaIsTest++)
            {
                if (deltaIsTest <= 25)
                {
                    installationFactor = coatingIdNotNegative ? 2 : 1;
                }
                else if (deltaIsTest <= 50)
                {
                    installationFactor = coatingIdNotNegative ? 3 : 2;
                }
                else
                {
                    installationFactor = coatingIdNotNegative ? 4 : 3;
                }

                // deltaIsTest is an int, so 1000.0 keeps the division fractional.
                double insulationVolume = 1.1 * surfaceArea * (deltaIsTest / 1000.0);
                double tapeLength = 2.6 * 1.1 * surfaceArea;
                double coatingArea = 1.2 * surfaceArea;
                // Glue here is 0.25 of 1.1·surfaceArea, not the 0.275·surfaceArea used in the capacity
                // searches.
                double glueVolume = 0.25 * insulationArea;

                double insulationCost = IntermediateFormulas.F46InsulationCost(bV, insulationVolume);
                double glueCost = IntermediateFormulas.F47GlueCost(bKl, glueVolume);
                double tapeCost = IntermediateFormulas.F48TapeCost(bL, tapeLength);
                double cleanerCost = IntermediateFormulas.F49CleanerCost(bOch,
                    IntermediateFormulas.F35CleanerVolume(glueVolume, -1, -1));
                double coatingCost = IntermediateFormulas.F50CoatingCost(bPokr, coatingArea);
                double constructionCost = IntermediateFormulas.F45ConstructionCost(insulationCost, glueCost, tapeCost, cleanerCost, coatingCost);
                double transportationCost = kTr / 100 * constructionCost;
                // Installation as factor·7.1·1.56·zP/1760, as in FIndoorsDeltais.
                double installationCost = installationFactor * (7.1 * zpPlusH) / 1760;
                double totalCost = IntermediateFormulas.F44TotalCost(constructionCost, transportationCost, installationCost);

                // Sum of the two factors times total cost.
                dictVal.Add(deltaIsTest, (investmentRecoveryTime + investmentsEfficiency) * totalCost);
            }

            return dictVal;
        }

        public Dictionary<double, double> GetKeyPairForTwoGraphCapacity(double tV, double tN, double k, double alphaN,
            double lambdaIs, double z, double coatingId, double bE)
        {
            // r17 is fixed at 0 and only adds to the denominator.
            double r17 = 0;

            var r4 = (tV - tN) * k;

            var dictOutput = new Dictionary<double, double>();

            // Constant scale for every flow.
            var r1 = 3.6 * bE * z * Math.Pow(10, -6) / 4.184;

            for (var i = 1; i <= 322; i++)
            {
                // Outer term 1/alphaN, constant across the loop.
                var r2 = 1 / alphaN;
                var r3 = i / (1000 * lambdaIs);
                // Flat flow: e.g. tV 60, tN 20, k 1, alphaN 10, lambdaIs 0.04, thickness 20 gives
                // 40/(0.5 + 0.1) ≈ 66.67.
                var r5 = r4 / (r3 + r2 + r17);
                // Scaled flow for thickness i.
                var r6 = r1 * r5;

                dictOutput.Add(i, r6);
            }

            return dictOutput;
        }

        #endregion
    }
}
