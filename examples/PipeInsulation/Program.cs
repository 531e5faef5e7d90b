using System;
using SeldeZa.Calculations;

// One heating pipe indoors: the thickness that meets a linear heat-flux norm, and the flux it gives.
var intermediate = new IntermediateFormulas();
var final = new FinalCalculations();

double dN = 57, deltaSt = 3.5, lambdaSt = 58;   // pipe: outer diameter and wall in mm, steel W/(m·K)
double tV = 90, tN = 20, k = 1, cN = 5.2;        // water and room in °C, hours factor, coating emissivity
double lambda0Is = 0.036, deltaLambdaTIs = 0.0002; // insulation conductivity at 0 °C and its slope
double qL = 20;                                   // norm, W/m

var alphaN = intermediate.F5CoatingHeatEmission(
    intermediate.F6CylindricalSurfaceHeatEmissionByConvectionIndoorNoDeltaIs(tV, tN, dN),
    intermediate.F10CoatingHeatEmissionByRadiation(tV, tN, cN));
var lambdaIs = intermediate.F2InsulationThermalConductivityWrapper(lambda0Is, deltaLambdaTIs, tV, tN);

var deltaIs = final.FHeatingConduitIndoorHeatFlux(tV, tN, k, alphaN, dN, lambdaIs, deltaSt, lambdaSt, qL);
var flux = final.FHeatingConduitIndoorHeatFluxReverse(deltaIs, tV, tN, k, alphaN, dN, lambdaIs, deltaSt, lambdaSt);

Console.WriteLine($"Pipe: dN {dN} mm, wall {deltaSt} mm, steel {lambdaSt} W/(m·K)");
Console.WriteLine($"Water {tV} °C, room {tN} °C, norm {qL} W/m");
Console.WriteLine($"Outer heat-transfer coefficient: {alphaN} W/(m²·K)");
Console.WriteLine($"Insulation conductivity: {lambdaIs:0.####} W/(m·K)");
Console.WriteLine($"Thickness for the norm: {deltaIs} mm");
Console.WriteLine($"Flux with that thickness: {flux} W/m");
