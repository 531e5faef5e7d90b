using System;

namespace SeldeZa.Calculations
{
    /// <summary>
    /// Stateless set of building-block formulas; inputs in millimetres are divided by 1000 to get
    /// metres before use.
    /// </summary>
    public class IntermediateFormulas
    {
        /// <summary>
        /// Collapses NaN to 0 so a bad input gives zero instead of spreading NaN through later
        /// sums. Infinity is passed through unchanged.
        /// </summary>
        public static double CheckValue(double value)
        {
            return double.IsNaN(value) ? 0 : value;
        }

        #region Блок формул по расчету теплоизоляции


        /// <summary> Максимальная температура вещества в зависимости от теплоизоляции (в градусах), группа формул №0 (Расчет Heat Balance-а)
        /// Выставляется на основании заявки №285823, ветка работ № 281895 по SNT-159
        /// </summary>
        /// <returns> -//- </returns>
        public double MaxSubstanceTemperatureForZoneTemp(int equipmentPlacementZoneId)
        {
            // Zone id 2 is the only case with the lower 40 degree limit. Every other id, including
            // unknown ones, gets 150.
            if (equipmentPlacementZoneId == 2) //Если внутри
                return 40;
            else
                return 150;
        }



        /// <summary> Неименованная формула 1, группа формул №53 (Расчет количества средств защиты) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double VolumePipe1M(double Thickness, double InnerDiameter)
        {
            // The outer diameter in metres, so pi*d*d/4 below is a cross-section area.
            var outerDiameter = ((InnerDiameter / 1000) + (Thickness / 1000 * 2));
            // Annulus area per metre of pipe, which equals volume per metre. Example: inner 100
            // mm, thickness 10 mm gives pi*(0.12^2-0.1^2)/4 = 0.003456, so 0.0035 after rounding.
            var Volume = (Math.PI * (outerDiameter * outerDiameter) / 4) - (Math.PI * ((InnerDiameter / 1000) * (InnerDiameter / 1000)) / 4);
            var Result = Math.Round(Volume, 4);
            return Result;
        }
        /// <summary> Неименованная формула 2, группа формул №53 (Расчет количества средств защиты) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double VolumeRulon1M(double Thickness)
        {
            // Converts mm to metres. For one square metre of sheet the volume equals the
            // thickness, so 10 mm gives 0.01.
            Thickness /= 1000;
            double result = Math.Round(Thickness, 4);
            return result;
        }
        /// <summary> Формула 1, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F1InsulationAverageTemperature(double tV, double tN)
        {
            // Uses a fixed 40 instead of tN, so the ambient temperature has no effect here.
            // Example: tV=100 gives 70.
            return (tV + 40) / 2;
        }
        /// <summary> Формула 2, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <param name="lambda0Is"> Исходное значение "коэффициента теплопроводности изоляционного материала" </param>
        /// <returns> результат выполнения формулы </returns>
        public double F2InsulationThermalConductivity(double lambda0Is, double deltaLambdaTIs, double tIs)
        {
            // Linear growth of conductivity with temperature. Example: 0.036 + 0.0002*70 = 0.05.
            return lambda0Is + (deltaLambdaTIs * tIs);
        }
        /// <summary> Формула F2, Герметизация изоляции без внешнего покрытия </summary>
        public double F2InsulationThermalConductivityWrapperForLambdaIsEqualsLambda0Is(double lambda0Is, double deltaLambdaTIs, double tV, double tN)
        {
            // Exact double comparison, so 20.0001 falls into the else branch. The 20 and below-20
            // cases return fixed conductivities and ignore lambda0Is.
            if( tV == 20 )
            {
                return 0.039;
            }
            else if(tV < 20)
            {
                return 0.038;
            }
            else
            {
                // Above 20 degrees the base conductivity is used as is, with no temperature
                // correction.
                return lambda0Is;
            }
        }

        /// <summary> Обертка над формулой 2, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F2InsulationThermalConductivityWrapper(double lambda0Is, double deltaLambdaTIs, double tV, double tN)
        {
            // Same fixed values at or below 20 as the unsealed variant. Only tV above 20 goes
            // through the averaged temperature correction.
            if (tV == 20)
            {
                return 0.039;
            }
            else if (tV < 20)
            {
                return 0.038;
            }
            else
            {
                // The average comes from formula 1, so it is (tV+40)/2 and tN has no effect on it.
                var avg = F1InsulationAverageTemperature(tV, tN);
                return F2InsulationThermalConductivity(lambda0Is, deltaLambdaTIs, avg);
            }
        }

        /// <summary> Обертка над формулой 2, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F2InsulationThermalConductivityWrapperCold(double lambda0Is, double deltaLambdaTIs, double tV, double tN)
        {
            if (tV == 20)
            {
                return 0.039;
            }
            else if (tV < 20)
            {
                // Differs from the non-cold wrapper only in this value, 0.035 instead of 0.038.
                return 0.035;
            }
            else
            {
                var avg = F1InsulationAverageTemperature(tV, tN);
                return F2InsulationThermalConductivity(lambda0Is, deltaLambdaTIs, avg);
            }
        }

        /// <summary> Формула F2, Герметизация дуктов </summary>
        public double F2InsulationThermalConductivityWrapperCapacity(double lambda0Is, double deltaLambdaTIs, double tV, double tN)
        {
            // Uses a fixed 0.0002 slope and ignores deltaLambdaTIs. The mean is taken over both tN
            // and tV. Example: 0.036 + 0.0002*30 = 0.042 for tN=20, tV=40.
            return lambda0Is + 0.0002 * ((tN + tV) / 2);
        }


        /// <summary> Обертка над формулой 2, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F2InsulationThermalConductivityWrapperDuctwork(double lambda0Is, double deltaLambdaTIs, double tV, double tN)
        {
            // Ducts average over the real ambient temperature, unlike formula 1, which uses a
            // fixed 40.
            var avg = (tV + tN) / 2;
            return F2InsulationThermalConductivity(lambda0Is, deltaLambdaTIs, avg);
        }
        /// <summary> Формула 5, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F5CoatingHeatEmission(double alphaKn, double alphaLn)
        {
            // An infinite convection coefficient, as from a zero diameter, is treated as no
            // convection so that the sum stays finite.
            if (double.IsInfinity(alphaKn))
                alphaKn = 0;
            return Math.Round(alphaKn + alphaLn, 2);
        }
        /// <summary> Формула 6, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F6CylindricalSurfaceHeatEmissionByConvectionIndoor(double tV, double tN, double dN, double deltaIs)
        {
            // Da is the outer diameter with insulation on both sides, in the same units as dN.
            double Da = dN + deltaIs * 2;
            // The temperature difference is taken as a quarter of tV-tN and made non-negative, so
            // hot and cold substances give the same coefficient. A zero Da gives infinity, which
            // CheckValue does not catch.
            return CheckValue(1.37 * Math.Pow(1000 * Math.Abs((tV - tN) / 4) / (1.05 * Da), 0.25));
        }
        /// <summary> Формула 6, группа формул №0 (Расчет теплоизоляции), для работы без изоляции </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F6CylindricalSurfaceHeatEmissionByConvectionIndoorNoDeltaIs(double tV, double tN, double dN)
        {
            double Da = dN;
            // Bare-surface version: the outer diameter is the pipe diameter itself.
            return CheckValue(1.37 * Math.Pow(1000 * Math.Abs((tV - tN) / 4) / (1.05 * Da), 0.25));
        }
        /// <summary> Формула 7, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F7FlatSurfaceHeatEmissionByConvectionIndoor(double tV, double tN, double b, double h, double deltaIs)
        {
            // The larger side of the rectangle stands in for the characteristic size.
            double Da = Math.Max(b, h) + deltaIs * 2;
            // A double square root is a fourth root, the same as the 0.25 power used in the
            // cylindrical formula.
            return CheckValue(1.37 * Math.Sqrt(Math.Sqrt(1000 * Math.Abs((tV - tN) / 4) / (1.05 * Da))));
        }
        /// <summary> Формула от 08.09.2016, группа формул №0 (Расчет теплоизоляции), пробный вариант расчета для повторяющихся формул </summary>
        /// <returns> результат выполнения формулы </returns>
        public double FAlphaKNForRectulangarCondition(double tV, double tN)
        {
            // Cube root of a quarter of the temperature difference, times 1.66. Example: tV-tN =
            // 32 gives 8^(1/3)*1.66 = 3.32.
            return CheckValue(Math.Pow(Math.Abs((tV - tN) / 4), 1 / 3.0) * 1.66);
        }
        /// <summary> Формула 8, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F8CylindricalSurfaceHeatEmissionByConvectionOutdoor(double omega, double dN)
        {
            // Here dN is converted from mm, but formula 9 uses b and h without dividing by 1000,
            // so the callers must pass the units each one expects.
            return CheckValue(3.9 * Math.Pow(omega, 0.6) / Math.Pow(1.05 * dN / 1000, 0.2));
        }
        /// <summary> Формула 9, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F9FlatSurfaceHeatEmissionByConvectionOutdoor(double omega, double tN, double b, double h)
        {
            // b and h are not divided by 1000 here, unlike the rectangular variant below.
            var Da = Math.Max(b, h);
            return CheckValue((5.95 - 1.5 * (tN / 100)) * Math.Pow(omega, 0.8) * (1 / Math.Pow(Da, 0.2)));
        }

        /// <summary> Формула 9, группа формул №0 (Расчет теплоизоляции) Для хранения емкостей </summary>
        public double F9FlatSurfaceHeatEmissionByConvectionOutdoorCapacity(double omega, double tN, double b, double h)
        {
            // Tanks use 1.5 times b as the characteristic size, and h is not used.
            var Da = b * 1.5;
            return CheckValue((5.95 - 1.5 * (tN / 100)) * Math.Pow(omega, 0.8) * (1 / Math.Pow(Da, 0.2)));
        }
        /// <summary> Формула 9, группа формул №0 (Расчет теплоизоляции) Она же для Гермоизоляции </summary>
        public double FFlatSurfaceHeatEmissionByConvectionOutdoorRectulangar(double omega, double tN, double b, double h)
        {
            // Hydraulic diameter 2bh/(b+h) converted to metres, then times 1500. Example: b=h=500
            // gives 0.5 m, so Da=750.
            var Da = 1500 * (2 * (b * h) / (b + h) / 1000);
            return CheckValue((5.95 - 1.5 * (tN / 100)) * Math.Pow(omega, 0.8) * (1 / Math.Pow(Da, 0.2)));
        }

        /// <summary>
        /// Tank variant keyed on diameter: 1.5*dN stands in for the characteristic size, with no
        /// unit conversion.
        /// </summary>
        public double FFlatSurfaceHeatEmissionByConvectionOutdoorCapacity(double omega, double tN, double dN)
        {
            return CheckValue((5.95 - 1.5 * (tN / 100)) * ((Math.Pow(omega, 0.8)) / Math.Pow(1.5 * dN, 0.2)));
        }

        /// <summary> Формула 10, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F10CoatingHeatEmissionByRadiation(double tV, double tN, double cN)
        {
            // A zero emissivity coefficient falls back to 5.2.
            if (cN == 0) cN = 5.2;
            // Radiation coefficient over a quarter of the temperature difference, with
            // temperatures in kelvin over 100. When tV equals tN this is 0/0, which becomes NaN
            // and then 0.
            return CheckValue(Math.Abs(cN * Math.Abs(Math.Pow((tN + (tV - tN) / 4 + 273) / 100, 4) - Math.Pow((tN + 273) / 100, 4)) / ((tV - tN) / 4)));
        }
        /// <summary> Формула 11, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F11SubstanceHeatEmissionToInsideSurface(double omegaV, double dEkv, double vV, double lambdaV)
        {
            // Forced-convection form. dEkv and vV must be in consistent SI units, because nothing
            // is converted here.
            return CheckValue(0.018 * Math.Pow(omegaV * dEkv / vV, 0.8) * lambdaV / dEkv);
        }
         /// <summary> Формула 11, группа формул №0 (Расчет теплоизоляции) Для Воздуховодов </summary>
        public double FSubstanceHeatEmissionToInsideSurfaceWrapperRectulangar(double omegaV, double b, double h, double tV)
        {
            // Equivalent diameter of the rectangular duct in metres.
            var deq = 2 * (b * h) / (b + h) / 1000;
            // The kinematic viscosity and conductivity of air are taken as linear in tV. The
            // result is rounded to 2 decimals, not checked for NaN.
            var v = (13.28 + 0.088 * tV) / Math.Pow(10, 6);
            var lambda = 0.0244 + 0.0007 * tV;
            var result = 0.018 * Math.Pow(omegaV * deq / v, 0.8) * (lambda / deq);
            return Math.Round(result, 2);
        }

        public double FSubstanceHeatEmissionToInsideSurfaceWrapperCylindric(double omegaV, double dN, double tV)
        {
            // The diameter itself is the equivalent diameter, converted from mm to metres.
            var deq = dN / 1000;
            var v = (13.28 + 0.088 * tV) / Math.Pow(10, 6);
            var lambda = 0.0244 + 0.0007 * tV;
            var result = 0.018 * Math.Pow(omegaV * deq / v, 0.8) * (lambda / deq);
            return Math.Round(result,2);
        }

        /// <summary> Формула 14, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F14PartialPressureOfSaturatedSteam(double tN)
        {
            // Exponential fit for saturated vapour pressure. Formula 16 is its exact inverse.
            return CheckValue(Math.Exp((16.57 * tN - 115.72) / (233.77 + 0.997 * tN)));
        }
        /// <summary> Формула 15, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F15PartialPressureOfSteam(double phi, double pN)
        {
            // phi is a percentage, so phi=60 gives 0.6*pN.
            return phi * pN / 100;
        }
        /// <summary> Формула 16, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F16DewPointTemperature(double pP)
        {
            // pP must be positive. Zero gives negative infinity from Log, and a negative value
            // gives NaN, which is returned as 0.
            var l_pP = Math.Log(pP);
            return CheckValue((233.77 * l_pP + 115.72) / (16.57 - 0.997 * l_pP));
        }
        /// <summary> Формула от 08.02.2015 (Получить из формулы 4), группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double FDewPointTemperatureFromKnown(double lambdaIs, double tN, double tV, double deltaIs, double alphaN)
        {
            // Am is the ratio of insulation resistance (thickness in mm to metres, over lambda) to
            // outer film resistance 1/alphaN.
            var Am = (deltaIs / (1000 * (lambdaIs / alphaN)));
            // The surface temperature is a weighted mean of tN and tV. With Am=0 it equals tV.
            return CheckValue((Am * tN + tV) / (1 + Am));

        }
        /// <summary> Формула 16 с "обвязкой" </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F16DewPointTemperatureWrapper(double tN, double phi)
        {
            // Order matters: saturated pressure at tN, then partial pressure from humidity, then
            // the inverse fit gives the dew point. phi=100 returns about tN.
            var pN = F14PartialPressureOfSaturatedSteam(tN);
            var pP = F15PartialPressureOfSteam(phi, pN);
            var tR = F16DewPointTemperature(pP);
            return Math.Round(tR, 1);
        }
        /// <summary> Формула F17, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F17MassSubstanceConsumption(double gV, double rhoV)
        {
            return gV * rhoV;
        }
        /// <summary> Формула F17, группа формул №0 (Расчет теплоизоляции) 
        /// Для случая рассчета цилиндрического объекта
        /// </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F17MassSubstanceConsumptionForCylindricalObjectWrapper(double omegaV, double rhoV, double dN)
        {
            // 0.785 is pi/4. Volumetric flow per hour from velocity times the section area in m².
            var gV = 3600 * omegaV * 0.785 * Math.Pow(dN / 1000, 2); //Формула 21
            return F17MassSubstanceConsumption(gV, rhoV);
        }

        /// <summary> Формула F17, группа формул №0 (Расчет теплоизоляции) 
        /// Для случая рассчета прямоугольного объекта
        /// </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F17MassSubstanceConsumptionForRectObjectWrapper(double omegaV, double rhoV, double h, double b)
        {
            // h and b in mm become m² through 1e-6. The hourly factor matches the cylindrical
            // case.
            var gV = 3600 * omegaV * h * b * (Math.Pow(10, -6));
            return F17MassSubstanceConsumption(gV, rhoV);
        }
        /// <summary> Формула F20, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F20SubstanceVolume(double h, double dN)
        {
            // Uses 3.14 instead of Math.PI. With mm³ times 1e-9 the result is in m³.
            return (3.14 * h * dN * dN / 4) * (Math.Pow(10, -9));
        }
        /// <summary> Формула F22, группа формул №0 (Расчет теплоизоляции) (Волюмы) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F22SubstanceVolumeForPipeline(double dN, double deltaSt)
        {
            // Inner bore area in m²: the wall thickness is taken off both sides of dN.
            return (0.785 * Math.Pow((((dN) - 2 * deltaSt) / 1000), 2));
        }
        /// <summary> Формула F24, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F24InsulationTubeLength(double l)
        {
            return l * 1;
        }
        /// <summary> Формула F25, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F25InsulationRollArea(double dN, double deltaIs, double l)
        {
            // 3.454 is about 1.1*3.14, a perimeter with an 10% allowance, times length.
            return 3.454 * ((dN + 2 * deltaIs) / 1000) * l;
        }
        /// <summary> Формула F31, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F31InsulationGlueVolume(double deltaIs, double dN, double l)
        {
            // The thickness is rounded to 0.1 mm before use, in both terms.
            return 0.54 * (Math.Round(deltaIs, 1) / 1000 + 0.785 * (Math.Pow((dN + 2 * Math.Round(deltaIs, 1)) / 1000, 2) - Math.Pow(dN / 1000, 2))) * l;
        }

        /// <summary> Формула F33, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F33InsulationTapeLength(double dN, double deltaIs, double l)
        {
            // Tape length per metre: 1 plus the outer circumference, plus 10%.
            return 1.1 * (1 + 3.14 * ((dN + 2 * deltaIs) / 1000)) * l;
        }
        /// <summary> Формула F34, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F34InsulationTapeLengthForFlatSurface(double sTi)
        {
            return 2.6 * sTi;
        }
        /// <summary> Формула F35, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F35CleanerVolume(double vKl, double length = -1, double dN = -1)
        {
            // The -1 defaults mean neither length nor dN was given, so cleaner is taken from the
            // glue volume alone. Passing only one of them goes to the dN test.
            if (length == -1 && dN == -1)
                return 0.15 * vKl;
            // Above 160 mm cleaner scales with glue. At or below it, cleaner scales with length.
            if (dN > 160)
                return 0.0057 * vKl;
            else
                return 0.002 * length;
        }
        /// <summary> Формула F36, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F36CoatingAreaForPipeInsulation( double dN, double deltaIs, double l)
        {
            return 1.2 * (0.05 + 3.14 * ((dN + 2 * deltaIs) / 1000)) * l;
        }
        /// <summary> Формула F39, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F39InsulationCostPerYear(double m, double tau)
        {
            // Annual cost factor spread over the service life. tau=0 gives infinity.
            return (1 + m) / tau;
        }
        /// <summary> Формула F40, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F40InvestmentsEfficiency(double tN)
        {
            // Reciprocal of a payback term. tN=0 gives infinity, which is not checked.
            return (1 / tN);
        }
        /// <summary> Формула F41, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F41PipeInsulationMaterialVolume(double dN, double deltaIs)
        {
            // 0.8635 is 1.1*0.785, an annulus area with 10% extra.
            return 0.8635 * (Math.Pow((dN + 2 * deltaIs) / 1000, 2) - Math.Pow(dN / 1000, 2));
        }
        /// <summary> Формула F44, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F44TotalCost(double cI, double cTr, double cU)
        {
            return cI + cTr + cU;
        }
        /// <summary> Формула F45, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F45ConstructionCost(double cTi, double cKl, double cL, double cOch, double cPokr)
        {
            return cTi + cKl + cL + cOch + cPokr;
        }
        /// <summary> Формула F46, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F46InsulationCost(double bV, double vIs)
        {
            return bV * vIs;
        }
        /// <summary> Формула F47, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F47GlueCost(double bKl, double vKl)
        {
            return bKl * vKl;
        }
        /// <summary> Формула F48, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F48TapeCost(double bL, double lL)
        {
            return bL * lL;
        }
        /// <summary> Формула F49, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F49CleanerCost(double bOch, double vOch)
        {
            return bOch * vOch;
        }
        /// <summary> Формула F50, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F50CoatingCost(double bPokr, double sPokr)
        {
            return bPokr * sPokr;
        }
        /// <summary> Формула F51, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F51TransportationCost(double kTr, double cI)
        {
            return kTr * cI;
        }
        /// <summary> Формула F52, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F52InstallationCost(double n, double tU, double zP)
        {
            // Labour hours times rate, spread over 1760, an annual hour count. n is a multiplier.
            return n * (tU * zP) / 1760;
        }
        /// <summary> Формула 56, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F56FlatSurfaceHeatEmissionByConvectionIndoor(double tV, double tN, double deltaN)
        {
            // deltaN is in mm; the 1000 under the root turns it into metres, as in the indoor
            // formula.
            return CheckValue(1.37 * Math.Sqrt(Math.Sqrt(1000 * Math.Abs((tV - tN) / 4) / (1.05 * deltaN))));
        }
        /// <summary> Формула 57, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double FDefaultHeatEmission()
        {
            return 0;
        }
        /// <summary> Формула 57, группа формул №0 (Расчет теплоизоляции) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F57HeatEmittingCapacityArea(double h, double dN)
        {
            // Side area plus the two end discs, 2·(3.14/4)·dN², all lengths in metres.
            return 3.14 * (dN / 1000) * (h / 1000) + 1.57 * (dN / 1000) * (dN / 1000);
        }
        /// <summary> Формула F60, группа формул №0 (Заявка 244326 Расчет количества теминалов для пипелайна) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F60NumberOfTerminals(double length)
        {
            // Three terminals per metre, rounded to the nearest whole number with the default
            // banker's rounding.
            return Math.Round(3 * length, 0);
        }
        /// <summary> Формула F61, группа формул №0 (Заявка 244326 Расчет количества теплоизоляции для тэ) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F61AreaInsulationForTee(double dN, double deltaIs, double thin)
        {
            // deltaIs is not used. The parameter thin plays the role of insulation thickness.
            return (Math.Pow(3.14, 2) / 2) * ((2 * dN + thin) / 1000) * ((dN + 2 * thin) / 1000);
        }
        /// <summary> Формула F62, группа формул №0 (Заявка 244326 Расчет количества длины изоляционной трубки для ТЭ) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F62LengthInsulatingTube(double dN, double deltaIs, double thin)
        {
            // Half the circumference in metres, times deltaIs, times 1.1.
            return (3.14 * (dN + 2 * thin) / 2) / 1000 * deltaIs * 1.1;
        }
        /// <summary> Формула F63, группа формул №0 (Заявка 244326 Расчет объема для изоляции трубопровода) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F63InsulationGlueVolumeForTee(double quantity)
        {
            return (0.0425 * quantity);
        }
        /// <summary> Формула F64, группа формул №0 (Заявка 244326, Расчет объема ТЭ для изоляции трубопровода) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F64CleanerVolumeForTee(double quantity)
        {
            return 0.0096*quantity;
        }
        /// <summary> Формула F65, группа формул №0 (Заявка 244326 Расчет длины изоляционной ленты для пипелайна) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F65InsulationTapeLengthForTee(double quantity)
        {
            return (4.42 * quantity);
        }
        /// <summary> Формула F66, группа формул №0 (Заявка 244326 Расчет количества тэрминалов для ТЭ) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F66NumberOfTerminalsForTee(double quantity)
        {
            return Math.Round(4 * quantity, 0);
        }
        /// <summary> Формула F67, группа формул №0 (Заявка 244326, Расчет объема изоляции трубопровода для БУТТ) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F67InsulationGlueVolumeForButt(double sTi, double quantity)
        {
            // 0.2 glue units per unit of insulated area for each item.
            return (0.2 * sTi * quantity);
        }
        /// <summary> Формула F68, группа формул №0 (Заявка 244326 Расчет площади изоляции для БУТТ) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F68InsulationRollAreaForButt(double dN, double deltaIs)
        {
            // Squared outer diameter times 0.8635: the full disc area with 10% extra, not an
            // annulus.
            return 0.8635 * Math.Pow((dN + 2 * deltaIs) / 1000, 2);
        }
        /// <summary> Формула F69, группа формул №0 (Заявка 244326 Расчет площади изоляционной ленты для БУТТ) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F69InsulationTapeLengthForButt(double dN, double deltaIs)
        {
            return (1.1 * (1 + 3.14 * ((dN + 2 * deltaIs) / 1000)));
        }
        /// <summary> Формула F70, группа формул №0 (Заявка 244326 Расчет количества Тэрминалов для БУТТ) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F70NumberOfTerminalsForButt(double quantity)
        {
            return Math.Round(3 * quantity, 0);
        }
        /// <summary> Формула F72, группа формул №0 (Заявка 244326 Расчет объема для переходника концентрического) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F72InsulationGlueVolumeForConcentricAdapter(double deltaIs, double dNOne, double dNTwo, double quantity, double length)
        {
            // Only the larger of the two adapter ends is used for sizing.
            var dNMax = Math.Max(dNOne, dNTwo);
            // Same 160 mm split as formula 35. Larger sizes use the roll-area route.
            if (dNMax > 160)
            {
                // The roll area from formula 25 times 0.2, as in the butt glue rule.
                return 3.454 * length * ((dNMax + 2 * deltaIs) / 1000) * 0.2 * quantity;
            }
            else
                return 0.54 * length * quantity * (deltaIs / 1000 + 0.785 * (Math.Pow((dNMax + 2 * deltaIs) / 1000, 2) - Math.Pow(dNMax / 1000, 2)));
        }
        /// <summary> Формула F73, группа формул №0 (Заявка 244326 Расчет длины для переходника концентрического) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F73InsulationTapeLengthForConcentricAdapter(double deltaIs, double dNOne, double dNTwo, double quantity, double length)
        {
            var dNMax = Math.Max(dNOne, dNTwo);
            if (dNMax > 160)
            {
                var Sti = 3.454 * length * ((dNMax + 2 * deltaIs) / 1000);
                // Same 2.6 tape-per-area factor as formula 34.
                return 2.6 * Sti * quantity;
            }
            else
                return 1.1 * length * quantity * (1 + 3.14 * ((dNMax + 2 * deltaIs) / 1000));
        }
        /// <summary> Формула F74, группа формул №0 (Заявка 244326 Расчет объема очищающего вещества для переходника концентрического) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F74CleanerVolumeForConcentricAdapter(double deltaIs, double dNOne, double dNTwo, double quantity, double length)
        {
            var dNMax = Math.Max(dNOne, dNTwo);
            if (dNMax <= 160)
                return 0.002 * quantity;
            else
            {
                var Sti = 3.454 * length * ((dNMax + 2 * deltaIs) / 1000);
                return 0.0057 * Sti;
            }
        }
        /// <summary> Формула F75, группа формул №0 (Заявка 244326 Расчет количества Тэрминалов для переходников концентрических) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F75NumberOfTerminalsForConcentricAdapter(double deltaIs, double dNOne, double dNTwo, double quantity, double length)
        {
            var dNMax = Math.Max(dNOne, dNTwo);
            if (dNMax > 160)
            {
                var d1 = dNMax / 1000;
                // For large sizes the terminal count is not rounded and scales with the diameter
                // in metres.
                return 3 * d1 * quantity;
            }
            else
                return Math.Round(4 * quantity, 0);
        }
        /// <summary> Формула F76, группа формул №0 (Заявка 244326 Расчет площади изоляции для переходников концентрических и не только? - НЕТ! ДЛЯ БУТТ!
        /// Значит здесь будет пнута площадь из под Фитингов) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F76InsulationRollAreaForButt(double dN, double deltaIs, double l)
        {
            // l is not used, and the diameter is not squared, unlike formula 68.
            return 0.8635 * ((dN + 2 * deltaIs) / 1000);
        }
        /// <summary> Формула F77, группа формул №0 (Заявка 244326 Расчет площади изоляции для переходников концентрических) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F77InsulationRollAreaForConcentricAdapter(double deltaIs, double dNOne, double dNTwo, double length)
        {
            var dNMax = Math.Max(dNOne, dNTwo);
            // Length is not used. The diameter in metres stands in for the length factor.
            var d1 = dNMax / 1000;
            if (dNMax > 160)
            {
                return 1.2 * d1 * (0.05 + 3.14 * ((dNMax + 2 * deltaIs) / 1000));
            }
            else
                return 3.454 * d1 * ((dNMax + 2 * deltaIs) / 1000);
        }
        /// <summary> Формула F78, группа формул №0 (Заявка 244326 Расчет площади изоляции для Фитингов) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F78InsulationRollAreaForFittings(double deltaIs, double dN, double length)
        {
            var bF = 0.0;
            // The table returns metres. Both values are scaled to mm so that they match dN.
            var dF = GetFlangeDiametrFromDN(dN, out bF) * 1000;
            bF *= 1000;
            // Flange face annulus plus two rims of width bF around the insulated flange. Example:
            // dN 100 gives dF 215 and bF 17.
            return 3.14 * ((dF / 1000) * ((dF - (dN)) / 1000) + (2 * (bF / 1000) * ((dF + 2 * deltaIs) / 1000)));
        }
        /// <summary> Формула F79, группа формул №0 (Заявка 244326 Расчет площади изоляции для Тапа) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F79InsulationRollAreaForTap(double deltaIs, double dN, double length)
        {
            // Above 160 mm this is the tee-area form, with deltaIs in place of the thickness term.
            if (dN > 160)
            {
                return Math.Pow(3.14, 2) / 2 * ((2 * dN + deltaIs) / 1000) * ((dN + 2 * deltaIs) / 1000);
            }
            else
                return 1.1 * (0.05 + 3.14 * ((dN + 2 * deltaIs) / 1000));
        }

        /// <summary> Формула F80, группа формул №0 (Заявка 244326 Расчет площади изоляции для ТЭ) </summary>
        /// <returns> результат выполнения формулы </returns>
        public double F80InsulationRollAreaForTee(double deltaIs, double dN, double length)
        {
            // length is not used. This is per unit of length, with a 0.05 overlap and 10%
            // allowance.
            return (1.1 * (0.05 + 3.14 * ((dN + 2 * deltaIs) / 1000)));
        }
        /// <summary> Процедура подбора диаметра фланца от диаметра диаметра патрубка фитинга </summary>
        private double GetFlangeDiametrFromDN(double dN, out double bF)
        {

            // Steps are upper bounds, inclusive. Values between steps round up to the next size,
            // and anything above 1200 gets the last row.
            if (dN <= 15)
            {
                bF = 0.012;
                return 0.095;
            }
            else if (dN <= 20)
            {
                bF = 0.012;
                return 0.105;
            }
            else if (dN <= 25)
            {
                bF = 0.012;
                return 0.115;
            }
            else if (dN <= 32)
            {
                bF = 0.013;
                return 0.135;
            }
            else if (dN <= 40)
            {
                bF = 0.013;
                return 0.145;
            }
            else if (dN <= 50)
            {
                bF = 0.013;
                return 0.16;
            }
            else if (dN <= 65)
            {
                bF = 0.015;
                return 0.18;
            }
            else if (dN <= 80)
            {
                bF = 0.017;
                return 0.195;
            }
            else if (dN <= 100)
            {
                bF = 0.017;
                return 0.215;
            }
            else if (dN <= 125)
            {
                bF = 0.019;
                return 0.245;
            }
            else if (dN <= 150)
            {
                bF = 0.019;
                return 0.28;
            }
            else if (dN <= 200)
            {
                bF = 0.021;
                return 0.335;
            }
            else if (dN <= 250)
            {
                bF = 0.023;
                return 0.405;
            }
            else if (dN <= 300)
            {
                bF = 0.024;
                return 0.46;
            }
            else if (dN <= 350)
            {
                bF = 0.028;
                return 0.52;
            }
            else if (dN <= 400)
            {
                bF = 0.032;
                return 0.58;
            }
            else if (dN <= 450)
            {
                bF = 0.034;
                return 0.64;
            }
            else if (dN <= 500)
            {
                bF = 0.038;
                return 0.71;
            }
            else if (dN <= 600)
            {
                bF = 0.041;
                return 0.84;
            }
            else if (dN <= 700)
            {
                bF = 0.045;
                return 0.91;
            }
            else if (dN <= 800)
            {
                bF = 0.045;
                return 1.02;
            }
            else if (dN <= 900)
            {
                bF = 0.047;
                return 1.12;
            }
            else if (dN <= 1000)
            {
                bF = 0.049;
                return 1.255;
            }
            else if (dN <= 1200)
            {
                bF = 0.051;
                return 1.485;
            }
            else
            {
                bF = 0.06;
                return 1.5;
            }

        }
        #endregion

    }
}
