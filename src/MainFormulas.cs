using System;

namespace SeldeZa.Calculations
{
    /// <summary>
    /// Top-level heat-balance formulas. Several return the absolute gap between two sides of an
    /// equation, for use by a solver that drives it to zero.
    /// </summary>
    public class MainFormulas
    {
        #region Блок формул по расчету теплоизоляции

        /// <summary> Формула 0, для цилиндрических поверхностях для подачи ХОЛОДНОЙ воды, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        /// // Дата последнего изменения с детальным описанием изменения: 2014-10-06, добалена проверка на NaN, описание изменения: так же
        public double F0CEfficiencyForCylindricalSurface(double p, double pN, double cK, double bE, double z, double tV, double tN, double k, double dN, double deltaIs, double alphaN, double lambdaIs, double alphaV, double lambdaSt, double deltaSt)
        {
            // Material cost part: capital plus extra cost, times a cost factor.
            var res11 = (p + pN) * cK;
            // Converts energy price units with 3.6e-6 and 4.184 (J to cal).
            var res21 = (3.6 * bE * z * (Math.Pow(10, -6))) / 4.184;
            var res22 = (tV - tN) * k;
            // Series thermal resistances per metre: outer film, insulation, inner film, steel
            // wall. The diameters are in mm, with the /1000 only where metres are needed.
            var res23 = ((1 / (alphaN * Math.PI * ((dN + 2 * deltaIs) / 1000))) + ((1 / (2 * Math.PI * lambdaIs)) * (Math.Log((dN + 2 * deltaIs) / dN, Math.E))) + (1 / (alphaV * Math.PI * ((dN - 2 * deltaSt) / 1000))) + ((1 / (2 * Math.PI * lambdaSt)) * (Math.Log(dN / (dN - 2 * deltaSt), Math.E))));
            var res20 = res21 * (res22 / res23);

            var result = res11 + res20;
            return IntermediateFormulas.CheckValue(result);
        }
        /// <summary> Формула 0, для установки оборудования, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double FEfficiencyForCapacity(double p, double pN, double cK, double bE, double z, double tV, double tN, double k, double dN, double deltaIs, double alphaN, double lambdaIs, double alphaV)
        {
            var res11 = (p + pN) * cK;
            var res21 = (3.6 * bE * z * (Math.Pow(10, -6))) / 4.184;
            var res22 = (tV - tN) * k;
            // Flat-wall resistance: insulation plus outer film. No inner film term.
            var res23 = ((deltaIs / (1000 * lambdaIs)) + (1 / alphaN) + 0);
            var res20 = res21 * (res22 / res23);

            var result = res11 + res20;
            return IntermediateFormulas.CheckValue(result);
        }
        /// <summary> Формула 1, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F1CLinearHeatFlowDensityForCylindricalSurface(double tV, double tN, double k, double alphaN, double dN, double deltaIs, double lambdaIs, double alphaV, double deltaSt, double lambdaSt)
        {
            var res11 = (tV - tN) * k;
            // Same four-resistance chain as formula 0. deltaSt must be below dN/2 or the Log
            // becomes NaN, which is returned as 0.
            var res12 = 1 / (alphaN * Math.PI * ((dN + 2 * deltaIs) / 1000));
            var res13 = 1 / (2 * Math.PI * lambdaIs) * Math.Log((dN + 2 * deltaIs) / dN);
            var res14 = 1 / (alphaV * Math.PI * ((dN - 2 * deltaSt) / 1000));
            var res15 = 1 / (2 * Math.PI * lambdaSt) * Math.Log(dN / (dN - 2 * deltaSt));
            var result = res11 / (res12 + res13 + res14 + res15);
            return IntermediateFormulas.CheckValue(result);
        }
        /// <summary> Неименованная формулав контексте нормы на конденсацию паров (Для  цилиндрической поверхности), группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F1KCCondensationPreventionForCylindricalSurface(double deltaIs, double dT, double lambdaIs, double alphaN, double tN, double tV)
        {
            var Da = dT + (deltaIs * 2);
            // Surface temperature of an insulated cylinder. deltaIs=0 makes Log(1)=0 and returns
            // tV.
            return IntermediateFormulas.CheckValue(tN - ((tN - tV) / ((Da / dT) * Math.Log(Da / dT) / (2 * lambdaIs / (alphaN * dT / 1000)) + 1)));
        }
        /// <summary> Неименованная формулав контексте нормы на конденсацию паров (Для не цилиндрической поверхности), группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F1KPCondensationPreventionForFlatSurface(double deltaIs, double lambdaIs, double alphaN, double tN, double tV)
        {
            // Uses a fixed 0.038 instead of lambdaIs, which is not used.
            return IntermediateFormulas.CheckValue((deltaIs * alphaN / 0.038 / 1000 * tN + tV) / (1 + deltaIs * alphaN / 0.038 / 1000));
        }
        /// <summary> Формула 2, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F2CSurfaceTemperatureForCylindricalSurface(double tV, double tP, double tN, double dN, double alphaN, double lambdaIs, double lambdaSt, double deltaSt, double deltaIs)
        {
            // Returns a residual: zero means deltaIs satisfies the surface-temperature condition
            // at tP.
            var test = (tV - tP) / (tP - tN);
            var result = Math.PI * ((dN + 2 * deltaIs) / 1000) * alphaN * (1 / (2 * Math.PI * lambdaIs) * Math.Log((dN + 2 * deltaIs) / dN) + 1 / (2 * Math.PI * lambdaSt) * Math.Log(dN / (dN - 2 * deltaSt)));
            return Math.Abs(test - result);
        }
        /// <summary> Формула 4 (1 вариация), группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F4C1SubstanceTemperatureChangeForPipeline1(double k, double l, double tVPrime, double tVDoublePrime, double tN, double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt, double lambdaSt, double deltaIs, double alphaV)
        {
            // Log of the temperature ratio. Equal inlet and outlet temperatures give division by
            // zero.
            var result1 = 3.6 * k * l / (gM * cP * Math.Log((tVPrime - tN) / (tVDoublePrime - tN)));
            var result2 = 1 / (alphaN * Math.PI * ((dN + 2 * deltaIs) / 1000)) + 1 / (2 * Math.PI * lambdaIs) * Math.Log((dN + 2 * deltaIs) / dN) + 1 / (alphaV * Math.PI * ((dN - 2 * deltaSt) / 1000)) + 1 / (2 * Math.PI * lambdaSt) * Math.Log(dN / (dN - 2 * deltaSt));
            return Math.Abs(result1 - result2);
        }
        /// <summary> Формула 4 (2 вариация), группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F4C2SubstanceTemperatureChangeForPipeline2(double k, double l, double tVPrime, double tVDoublePrime, double tN, double gM, double cP, double alphaN, double dN, double lambdaIs, double deltaSt, double lambdaSt, double deltaIs, double alphaV)
        {
            // Linearised form using the mean temperature minus ambient. tVPrime must differ from
            // tVDoublePrime.
            var result1 = 3.6 * k * l * ((tVPrime + tVDoublePrime) / 2 - tN) / (gM * cP * (tVPrime - tVDoublePrime));
            var result2 = 1 / (alphaN * Math.PI * ((dN + 2 * deltaIs) / 1000)) + 1 / (2 * Math.PI * lambdaIs) * Math.Log((dN + 2 * deltaIs) / dN) + 1 / (alphaV * Math.PI * ((dN - 2 * deltaSt) / 1000)) + 1 / (2 * Math.PI * lambdaSt) * Math.Log(dN / (dN - 2 * deltaSt));
            return Math.Abs(result1 - result2);
        }
        /// <summary> Формула 4 (2 вариация), группа формул №0 (Расчет теплоизоляции) (для установки оборудования) //from old version, ветка заявки 327274 SIM//</summary>
        /// <returns> результат выполнения формулы </returns>
        public double F4PSubstanceTemperatureChangeForCapacity(double lambdaIs, double tVPrime, double tVDoublePrime, double tN, double rhoV, double cP, double alphaV, double alphaN, double z, double a, double k, double v)
        {
            // Solves for thickness in mm: the required resistance minus the film terms, times
            // lambda.
            var res21 = (((tVPrime + tVDoublePrime) / 2 - tN) * 3.6 * z * a * k / ((tVPrime - tVDoublePrime) * v * rhoV * cP) - 1 / alphaN - 1 / alphaV) * 1000 * lambdaIs;
            return IntermediateFormulas.CheckValue(res21);
        }

        /// <summary> Формула 4 (в случае воздуховдов), группа формул №0 (Расчет теплоизоляции) (для установки оборудования) //from old version, ветка заявки 327274 SIM//</summary>
        /// <returns> результат выполнения формулы </returns>
        public double F4PSubstanceTemperatureIndoor(double deltaIs, double lambdaIs, double alphaN, double alphaV, double v, double rhoV, double cP, double tVPrime, double tVDoublePrime, double tN, double A, double k)
        {
            // Resistance times heat capacity over heat loss. A is the surface area.
            return IntermediateFormulas.CheckValue((deltaIs / (1000 * (lambdaIs)) + (1 / alphaN) + (1 / alphaV)) * v * rhoV * cP * (tVPrime - tVDoublePrime) / (3.6 * ((tVPrime + tVDoublePrime) / 2 - tN) * A * k));
        }

        /// <summary> Формула 5-стар (группа формул №0 (Расчет теплоизоляции)),
        ///  переименованная в 5′-с с 11.11.2015 (до заявки от 09.11.2015, ветка работ №272093 по SIM)
        /// Формула 5′-с, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F5СSubstanceFreezingPreventionForPipeline(double z, double k, double tV, double tZ, double vL, double rhoV, double cP, double tN, double kZ, double rV, double alphaN, double dN, double deltaIs, double lambdaIs, double alphaV, double deltaSt, double lambdaSt)
        {
            // kZ is a percentage and is turned into a fraction.
            kZ = kZ / 100;
            // Allowed heat per resistance: cooling to tZ plus freezing the fraction kZ with latent
            // heat rV.
            var res21 = (3.6 * z * k) / ((2 * (tV - tZ) * vL * rhoV * cP / (tV + tZ - 2 * tN)) + (kZ * vL * rhoV * rV / (tZ - tN)));
            var res23 = (1 / (alphaN * Math.PI * ((dN + 2 * deltaIs) / 1000))) + ((1 / (2 * Math.PI * lambdaIs)) * (Math.Log((dN + 2 * deltaIs) / dN, Math.E))) + (1 / (alphaV * Math.PI * ((dN - 2 * deltaSt) / 1000))) + ((1 / (2 * Math.PI * lambdaSt)) * (Math.Log(dN / (dN - 2 * deltaSt), Math.E)));

            var result = Math.Abs(res21 - res23);
            return result;
        }
        /// <summary> Формула 6, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F6CInternalCondensationPreventionForCylindricalSurface(double tN, double tV, double alphaV, double dN, double lambdaIs, double deltaIs, double alphaN)
        {
            var Da = dN + (deltaIs * 2);
            var res31 = (tN + alphaV * (dN / 1000) * tV * (Math.Log(2 * deltaIs / dN + 1) / (2 * lambdaIs) + 1 / (alphaN * (Da / 1000)))) / (1 + alphaV * (dN / 1000) * (Math.Log(2 * deltaIs / dN + 1) / (2 * lambdaIs) + 1 / (alphaN * (Da / 1000))));

            return IntermediateFormulas.CheckValue(res31);
        }
        /// <summary> Формула 19, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F20TimeStorageMaterialInTheTank(double tV, double tZ, double vL, double rhoV, double cP, double tN, double kZ, double rV, double alphaN, double dN, double deltaIs, double lambdaIs, double deltaSt, double k)
        {
            kZ = kZ / 100;
            var a1 = 2 * (tV - tZ) * vL * rhoV * cP / (tV + tZ - 2 * tN);
            // a5 and a6 take the inner film coefficient and steel conductivity as fixed 1000 and 1
            // respectively.
            var a2 = (kZ * vL * rhoV * rV / (tZ - tN));
            var a3 = 1 / (alphaN * 3.14 * ((dN + deltaIs * 2) / 1000));
            var a4 = 1 / (2 * 3.14 * lambdaIs) * Math.Log((dN + 2 * deltaIs) / dN);
            var a5 = 1 / (3140 * ((dN - 2 * deltaSt) / 1000));
            var a6 = 1 / (2 * 3.14) * Math.Log(dN / (dN - 2 * deltaSt));
            // Time in hours: stored heat times resistance over k*3.6.
            var t1 = (a1 + a2) * (a3 + a4 + a5 + a6) / (k * 3.6);
            return t1;
        }
        /// <summary> Формула 63, левая сторона неравенства, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F63LeftSideForRectulandarDuctWork(double k, double tVPrime, double tVDoublePrime, double tN, double gM, double cP, double l, double b, double h)
        {
            // The duct perimeter 2b+2h converts per-metre loss to area.
            var t1 = 3.6 * k * l * ((tVPrime + tVDoublePrime) / 2 - tN) * (2 * b + 2 * h);
            var t2 = 1000 * gM * cP * (tVPrime - tVDoublePrime);
            return t1 / t2;
        }

        /// <summary> Формула 63, левая сторона неравенства, группа формул №0 (Расчет теплоизоляции) (УБРАНондутр) выводдляВоздуховодов
        /// Для случая Воздуховодов, когда обратный трубопровод по ктд более высокий</summary>
        /// <returns> результат выполнения формулы </returns>
        public double F63LeftSideForRectulandarDuctWorkReverse(double k, double tVPrime, double tN, double gM, double cP, double l, double b, double h)
        {
            // Reverse case: the temperature terms are dropped, so only geometry and flow are left.
            var t1 = 3.6 * k * l * (2 * b + 2 * h);
            var t2 = 1000 * gM * cP;
            return t1 / t2;
        }
        /// <summary> Формула 65, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F64AboveAmountOfSubstanceToMeterLengthOfPipeline(double gM, double rhoV, double l)
        {
            // Volume per metre of length.
            return gM / rhoV / l;
        }
        /// <summary> Формула 83, группа формул №0 (Расчет теплоизоляции) 
        /// Для вентиляционных объектов, должна быть определена свободная площадь сечения воздуховода, через которую должен проходить воздух
        /// </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F66AirFlowRateDuctWork(double gM, double rhoV, double s)
        {
            // Velocity from mass flow per hour, density and free section area s.
            return gM / (3600 * rhoV * s);
        }
        #endregion
    }
}
