/*
 * Declares the charge curve kinds; one member exists, with value 0.
 */
namespace GlobeVariable
{
    public enum Enum_ChargeCurve
    {
        MC_Sine = 0,
    }
}
