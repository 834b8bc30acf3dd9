/*
 * Defines a delegate signature that receives a list of noise data entries.
 */
namespace ITS_Studio
{
    public delegate void SetUI_Update(System.Collections.Generic.List<CommonExt.NoiseFrqVariable._NoiseData_> Buff);
}
