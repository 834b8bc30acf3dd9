/*
 * Value-type pair holding idx and name, both stored as strings.
 */
namespace ThirdPartyTools
{
    public struct Tool_CV
    {
        public string idx;
        public string name;
    }
}
